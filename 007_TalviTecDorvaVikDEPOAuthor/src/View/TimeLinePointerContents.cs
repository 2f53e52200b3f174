using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	/// <summary>
	/// TimeLinePointer に表示される FXポインタ表示画面 です。
	/// </summary>
	public partial class TimeLinePointerContents : UserControl, ITimeLineContents
	{
		/// <summary>
		/// 本オブジェクト の 選択状態が 変更されると発生されます
		/// </summary>
        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

		/// <summary>
		/// TimeLinePointer の FX ポインタ表示 を 生成・初期化 を 行います。
		/// TimeLinePointerを 生成した タイミング で 呼び出されます 
		/// </summary>
		public TimeLinePointerContents()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The brush is set on the grid, which also receives the clicks; passing null would leave
		/// empty areas transparent to hit testing, so clicks there would never reach the mouse
		/// handler.
		/// </summary>
		public void UpdateBackground(SolidColorBrush color) {
			this.gridContents.Background = color;
		}

		/// <summary>
		/// FX ポインタ表示 の マウスの左ボタンクリック が 押下するイベント
		/// </summary>
		/// <param name="sender">Grid gridContents</param>
		/// <param name="e">MouseButtonEventArgs</param>
		private void gridContents_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			// With no subscribers the event field is null, and invoking it would throw.
			if(this.SelectTimeLineCompleted == null){
				return;
			}
            // Pointer tells shared listeners which track was selected; the sender is this control.
            this.SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
		}

	}
}
