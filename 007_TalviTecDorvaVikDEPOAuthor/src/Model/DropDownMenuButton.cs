/*
 * A toggle button that drops a context menu down beneath itself. The constructor binds IsChecked
 * to the menu's IsOpen, so the button looks pressed exactly while the menu is open, however the
 * menu gets closed. OnClick anchors the menu to the button and flips IsOpen. The base click
 * handling is not run, so IsChecked changes only through that binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace TalviTec.DorvaVik.DEPOAuthor.Model
{
    /// <summary>
    /// ドロップダウン可能なボタンです。
    /// </summary>
    public sealed class DropDownMenuButton : ToggleButton
    {
        /// <summary>
        /// ドロップダウンするコンテキストメニューを表す依存関係プロパティへのキー。
        /// </summary>
        public static readonly DependencyProperty DropDownContextMenuProperty =
            DependencyProperty.Register("DropDownContextMenu", typeof(ContextMenu), typeof(DropDownMenuButton), new UIPropertyMetadata(null));

        /// <summary>
        /// ドロップダウンするコンテキストメニューを取得または設定します。
        /// </summary>
        /// <value>ドロップダウンするコンテキストメニュー。</value>
        public ContextMenu DropDownContextMenu
        {
            get { return GetValue(DropDownContextMenuProperty) as ContextMenu; }
            set { SetValue(DropDownContextMenuProperty, value); }
        }

        /// <summary>
        /// <see cref="DropDownMenuButton" /> クラスの新しいインスタンスを生成します。
        /// </summary>
        public DropDownMenuButton()
        {
            //
            //  ドロップダウンしているときボタンがチェックされているように見えるよう、
            //  バインドします。
            //
            Binding binding = new Binding("DropDownContextMenu.IsOpen");
            // With the button itself as Source, the path resolves DropDownContextMenu first and
            // then its IsOpen, so the binding follows a menu assigned later. While no menu is set,
            // the path cannot resolve.
            binding.Source = this;

            SetBinding(IsCheckedProperty, binding);
        }

        /// <summary>
        /// <see cref="ToggleButton.Click"/> イベントを発生させます。
        /// </summary>
        protected override void OnClick()
        {
            //
            //  コンテキストメニューがセットされていなければ、処理を終了します。
            //
            if (null == DropDownContextMenu)
            {
                return;
            }

            //
            //  ドロップダウンコンテキストメニューの表示位置を補正します。
            //  （ドロップダウンはボタンに対する相対位置でなく、
            //  マウスカーソルに対する相対位置で表示してしてしまう）
            //
            DropDownContextMenu.PlacementTarget = this;
            // Without these two settings the menu opens at the mouse pointer; PlacementTarget plus
            // Bottom puts it under the button's lower edge.
            DropDownContextMenu.Placement = PlacementMode.Bottom;

            //
            //  ドロップダウンの開く閉じるを切り替えます。
            //
            DropDownContextMenu.IsOpen = (!DropDownContextMenu.IsOpen);
        }
    }
}
