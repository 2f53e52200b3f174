/*
 * Picks the layout handler for the open project. GetProjectType classifies the project: anything
 * that is not an IVideoProject counts as a document, and a video project is sorted by its Mode.
 * CreateAuthorViewHandler maps that class to a concrete handler and passes the same three
 * collaborators on unchanged.
 */
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler
{
    /// <summary>
    /// レイアウト生成のFactoryです。
    /// </summary>
    public class AuthorViewHandlerFactory : IAuthorViewHandlerFactory
    {
        /// <summary>
        /// プロジェクトタイプ
        /// </summary>
        private enum ProjectType
        {
            /// <summary>
            /// ビデオ
            /// </summary>
            VideoOnly,
            
            /// <summary>
            /// スライドビデオ
            /// </summary>
            SlideVideo,

            /// <summary>
            /// ドキュメント
            /// </summary>
            Document,

            /// <summary>
            /// 新モード
            /// </summary>
            EasyCapture,
        }

        /// <summary>
        /// AuthorViewHandlerFactoryクラスのコンストラクタ
        /// </summary>
        public AuthorViewHandlerFactory()
        {
            // 何もしない
        }

        /// <summary>
        /// ツール管理者のインスタンスを基に、編集支援画面の画面の配置を制御するインスタンスを生成します。
        /// </summary>
        /// <param name="toolMgr">ツール管理者</param>
        /// <param name="commandProcessor">実行済みの振る舞い</param>
        /// <param name="playControl">プレイヤの通信</param>
        public IAuthorViewHandler CreateAuthorViewHandler(IToolMgr toolMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            IProject project = toolMgr.Project;
            // Only the project's runtime type and mode decide which handler is built.
            ProjectType type = GetProjectType(project);

            // The mapping is one-to-one: VideoOnly, SlideVideo and EasyCapture each get their own
            // handler.
            switch (type)
            {
                case ProjectType.VideoOnly:
                    return new VideoProjectViewHandler(toolMgr, commandProcessor, playControl);
                case ProjectType.SlideVideo:
                    return new SlideProjectViewHandler(toolMgr, commandProcessor, playControl);
                case ProjectType.EasyCapture:
                    return new EasyCaptureProjectViewHandler(toolMgr, commandProcessor, playControl);
                // Document is the remaining value; the handler built for it casts the project to
                // IDocumentProject in its constructor.
                default:
                    return new DocumentProjectViewHandler(toolMgr, commandProcessor, playControl);
            }
        }

        /// <summary>
        /// 編集支援プロジェクトの種類を取得します。
        /// </summary>
        /// <param name="project">編集支援プロジェクト</param>
        /// <returns>プロジェクトタイプ</returns>
        private ProjectType GetProjectType(IProject project)
        {
            // The as-cast yields null for any non-video project, which then falls to Document.
            IVideoProject videoProject = project as IVideoProject;
            if (videoProject != null)
            {
                switch(videoProject.Mode)
                {
                    case (VideoProjectMode.VideoOnly):
                        return ProjectType.VideoOnly;
                    case (VideoProjectMode.SlideVideo):
                        return ProjectType.SlideVideo;

                    // Every video mode other than VideoOnly and SlideVideo lands here, so a
                    // further mode value would also get the EasyCapture layout.
                    default:
                        return ProjectType.EasyCapture;
                }
            }

            return ProjectType.Document;
        }
    }
}
