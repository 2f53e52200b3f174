/*
 * Base for the screen-layout handlers. It holds the subclass's array of IAuthorWindow parts
 * together with the current ApplicationMode, selection, status, page and capture, and passes mode,
 * selection and status changes on to every window in the array. A subclass builds its windows and
 * calls Initialize, which stores the array and sets the startup mode through AppMode. That setter
 * asks the subclass's CanSet, stores the mode, lets UpdateLayout rearrange panels and then
 * notifies each window. Initialize must run before AppMode, SetSelectedItem, SetStatus or
 * Dispose(true), which all loop over the array.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using log4net;
using log4net.Core;

namespace TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler
{
    /// <summary>
    /// 編集支援画面の各画面に配置されているレイアウトの共通クラスです。
    /// </summary>
    public abstract class AbstractAuthorViewHandler : IAuthorViewHandler, IDisposable
    {
        /// <summary>
        /// ロガー
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary> IDタイムライン ＜数値＞ </summary>
        private const int ID_TIMELINE = 3;

        /// <summary>
        /// Filled only by Initialize; its order is set by each subclass, and index constants point
        /// into it.
        /// </summary>
        private IAuthorWindow[] _viewList;
        /// <summary>
        /// Holds the enum's zero value until Initialize assigns the startup mode.
        /// </summary>
        private ApplicationMode _appMode;
        private object _selectedItem;
        private object _status;
        private ISyncPage _currentPage;
        private CaptureInfo _currentCapture;

        /// <summary>
        /// AbstractAuthorViewHandlerクラスのデストラクタ
        /// </summary>
        ~AbstractAuthorViewHandler()
        {
            Logger.Debug("~AbstractAuthorViewHandler()");
            // The finalizer passes false so the windows, which may already have been finalized,
            // are not touched.
            Dispose(false);
        }

        /// <summary>
        /// AbstractAuthorViewHandlerクラスのデストラクタを行う。
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("AbstractAuthorViewHandler.Dispose()");
            Dispose(true);
            // Suppressing finalization stops a second, redundant Dispose(false) after an explicit
            // Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// AbstractAuthorViewHandlerクラスのデストラクタを行う。
        /// </summary>
        /// <param name="disposing">破棄中かどうか(_disposing)</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IAuthorWindow window in _viewList)
                {
                    window.Dispose();
                }
            }
        }

        /// <summary>
        /// AbstractAuthorViewHandlerクラスのコンストラクタ
        /// </summary>
        public AbstractAuthorViewHandler()
        {
            _viewList = null;
            _selectedItem = null;
            _status = null;
            _currentPage = null;
        }

        /// <summary>
        /// 現在の表示モードを取得、設定します。
        /// </summary>
        /// <value>表示モード</value>
        /// <exception cref="System.InvalidOperationException">指定した表示モードに変更することができない場合に発生</exception>
        public ApplicationMode AppMode
        {
            get
            {
                return _appMode;
            }
            set
            {
                // Checked before anything changes, so a refused mode leaves the previous mode and
                // layout in place.
                if (CanSet(value) == false)
                {
                    throw new InvalidOperationException(Resources.EX_HANDLER_CANNOT_SET_MODE);
                }

                // Stored before UpdateLayout so subclass code that reads AppMode or ShowsTimeline
                // sees the new mode; windows are told only after the layout is rebuilt. Setting
                // the current mode again still rebuilds the layout and notifies the windows.
                _appMode = value;
                UpdateLayout(value);

                foreach (IAuthorWindow window in _viewList)
                {
                    window.SetApplicationMode(value);
                }
            }
        }

        /// <summary>
        /// 現在選択しているアイテムを取得、設定します。
        /// </summary>
        /// <value>選択オブジェクト</value>
        public void SetSelectedItem(object selectedItem)
        {
            // Stored before notifying, so a window that calls GetSelectedItem from its callback
            // gets the new item.
            _selectedItem = selectedItem;

            foreach (IAuthorWindow window in _viewList)
            {
                window.SetSelectedItem(selectedItem);
            }
        }

        /// <summary>
        /// 現在のステータスを変更、設定します。
        /// </summary>
        /// <param  name="status">ステータスオブジェクト</param>
        public void SetStatus(string status)
        {
            // Stored as object, though only a string is passed in; every window receives the same
            // string.
            _status = status;
            foreach (IAuthorWindow window in _viewList)
            {
                window.SetStatus(status);
            }
        }

        /// <summary>
        /// 現在選択しているアイテムを返します。
        /// </summary>
        /// <returns>選択オブジェクト</returns>
        public object GetSelectedItem()
        {
            return _selectedItem;
        }

        /// <summary>
        /// 現在のステータスを返します。
        /// </summary>
        /// <returns>現在のステータスオブジェクト</returns>
        public object GetStatus()
        {
            return _status;
        }

        /// <summary>
        /// 現在のページを取得または設定します。
        /// 再生と同期して値が変更されます。
        /// </summary>
        /// <value>現在のページ</value>
        public ISyncPage CurrentPage
        {
            get
            {
                return _currentPage;
            }
            set
            {
                // Plain storage: changing the page notifies no window, unlike the selection and
                // status setters.
                _currentPage = value;
            }
        }

        /// <summary>
        /// 現在のキャプチャを取得または設定します。
        /// 再生と同期して値が変更されます。
        /// </summary>
        /// <value>現在のキャプチャ</value>
        public CaptureInfo CurrentCapture
        {
            get
            {
                return _currentCapture;
            }
            set
            {
                _currentCapture = value;
            }
        }

        /// <summary>
        /// 表示する画面一覧を取得します。
        /// </summary>
        /// <value>表示する画面一覧</value>
        protected IAuthorWindow[] ViewList
        {
            get
            {
                return _viewList;
            }
        }

        /// <summary>
        /// 現在の表示をして挙げられる画面上のメインとなる画面のオブジェクトを取得します。
        /// </summary>
        /// <returns>メインとなる画面のオブジェクト</returns>
        public abstract IAuthorWindow GetMainView();

        /// <summary>
        /// 画面上のメインとなる画面のオブジェクトを取得します。
        /// </summary>
        /// <returns>メインとなる画面のオブジェクトを含んだリスト</returns>
        public abstract List<IAuthorWindow> GetMainViewList();

        /// <summary>
        /// プレイヤのオブジェクトを取得します。
        /// </summary>
        /// <returns>プレイヤのオブジェクト</returns>
        public abstract IAuthorWindow GetPlayer();

        /// <summary>
        /// タイムラインパネルを取得します。
        /// </summary>
        /// <returns>タイムラインパネルのオブジェクト</returns>
        public virtual IAuthorWindow GetTimeLinePanel()
        {
            // Assumes the timeline panel sits at index 3. Subclasses with another order override
            // this, and an array of fewer than four windows would throw IndexOutOfRangeException.
            return ViewList[ID_TIMELINE];
        }


        /// <summary>
        /// 表示モードを変更可能かどうかを判定します。
        /// </summary>
        /// <param name="mode">設定を調べるアプリケーションの表示モード</param>
        /// <returns>表示モードの変更ができるかどうか</returns>
        public abstract bool CanSet(ApplicationMode mode);

        /// <summary>   
        /// ウィンドウサイズが変更された時に行う処理が存在する場合は記載してください。
        /// </summary>
        public abstract void Resize();

        /// <summary>
        /// 現在のアプリケーションの表示モードごとに変更処理を行います。
        /// </summary>
        /// <param name="mode">変更するアプリケーションの表示モード</param>
        protected abstract void UpdateLayout(ApplicationMode mode);

        /// <summary>
        /// 初期配置となる画面を画面のレイアウトを取得します。
        /// </summary>
        /// <returns>画面のレイアウト</returns>
        protected abstract ApplicationMode GetStartupApplicationMode();

        /// <summary>
        /// 画面表示を初期化し、初期配置となるモードを変更します。
        /// </summary>
        /// <param name="viewList">表示する画面一覧</param>
        protected void Initialize(IAuthorWindow[] viewList)
        {
            Logger.Debug("AbstractAuthorViewHandler Initialize()");
            // The array is stored first because the AppMode setter and the subclass's UpdateLayout
            // read it.
            _viewList = viewList;

            // Going through the setter runs the first UpdateLayout, and a startup mode refused by
            // CanSet makes Initialize throw InvalidOperationException.
            AppMode = GetStartupApplicationMode();
        }

        /// <summary>
        /// エディタ起動後に最初に表示する画面モードをユーザ設定から取得します。
        /// 設定が無ければ設定のデフォルト値を返します。
        /// </summary>
        /// <returns>エディタ起動後の最初のモード</returns>
        protected ApplicationMode GetStartupApplicationModeUserSetting()
        {
            // Returns the stored user setting as is; subclasses remap modes they cannot show.
            return ViewSettings.StartupApplicationMode;
        }

        /// <summary>
        /// プレビュー画面でタイムラインを表示するか、表示設定を返します。
        /// </summary>
        /// <returns>true:プレビュー画面でもタイムラインを表示する。false:プレビュー画面ではタイムラインを表示しない。</returns>
        protected bool ShowsTimeline()
        {
            // Outside Preview the timeline always shows; in Preview the user setting decides. For
            // example, Edit gives true whatever the setting, and Preview with the setting off
            // gives false.
            return _appMode != ApplicationMode.Preview || ShowsTimelineUserSetting();
        }

        /// <summary>
        /// プレビューでタイムラインを表示するかどうかをユーザ設定から取得します。
        /// 設定が無ければ設定のデフォルト値を返します。
        /// </summary>
        /// <returns>true:プレビュー画面でもタイムラインを表示する。false:プレビュー画面ではタイムラインを表示しない。</returns>
        private bool ShowsTimelineUserSetting()
        {
            return ViewSettings.ShowsTimeline;
        }
    }
}
