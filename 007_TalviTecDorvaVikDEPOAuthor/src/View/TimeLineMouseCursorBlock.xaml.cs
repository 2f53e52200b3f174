/*
 * Holds a VoiceImageItem in the control's Tag. The constructor stores it after InitializeComponent
 * through SetVoiceImageItem, which can replace it later, and GetVoiceImageItem returns it typed
 * only as object.
 */
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLineMouseCursorBlock.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineMouseCursorBlock : UserControl
    {
        public TimeLineMouseCursorBlock(VoiceImageItem voiceImageItem)
        {
            InitializeComponent();
            SetVoiceImageItem(voiceImageItem);
        }

        public object GetVoiceImageItem()
        {
            return Tag;
        }

        public void SetVoiceImageItem(VoiceImageItem voiceImageItem)
        {
            Tag = voiceImageItem;
        }
    }
}
