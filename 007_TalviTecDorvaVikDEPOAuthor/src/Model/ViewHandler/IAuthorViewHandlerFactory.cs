/*
 * Declares a factory whose single method builds an IAuthorViewHandler from the tool manager,
 * command processor and play control that a view handler needs.
 */
using log4net;
using log4net.Config;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
namespace TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler
{
    /// <summary>
    /// ビューハンドラ生成ファクトリクラス
    /// </summary>
    public interface IAuthorViewHandlerFactory
    {
        IAuthorViewHandler CreateAuthorViewHandler(IToolMgr toolMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl);
    }
}
