/*
 * Wraps the merge step as a UI command: Do calls RecordControl.FileMarge, which returns at once
 * and reports its result later through FileMargeCompleted.
 */
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.LiveRecorder.Properties;

namespace TalviTec.DorvaVik.LiveRecorder.Model
{
    [UiCommand(UiCommandType.ExecTask)]
    public class LiveEncodeCommand : IUiCommand
    {
        private readonly RecordControl _recordControl;

        public LiveEncodeCommand(RecordControl recordControl)
        {
            _recordControl = recordControl;
        }

        #region IUiCommand メンバ

        public void Do()
        {
            _recordControl.FileMarge();
        }

        #endregion
    }
}
