/*
 * Tracks whether any registered WPF input control on a screen has been edited. Each SetControl
 * overload stores the control, with a Label or GroupBox, in one of seven dictionaries chosen by
 * control kind, and subscribes a handler to the control's change event. Every handler sets
 * IsChanged to true and raises WatchControlChanged. The stored Label or GroupBox values are never
 * read here; the dictionary keys are the list of subscriptions that Dispose walks to detach each
 * handler. ClearChange resets the flag and keeps all subscriptions in place.
 */
using TalviTec.DorvaVik.AuthorCommon.Properties;
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows;

namespace TalviTec.DorvaVik.AuthorCommon.ViewModel
{
    /// <summary>
    /// チェック機能のViewModel。
    /// WPFコントロールのチェック機能を用いて各画面のデータ更新検知を実現する。
    /// </summary>
    public class CheckEditControl : IDisposable
    {
        #region member

        /// <summary>
        /// The logger is named after the declaring type, found through reflection.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds TextBoxes registered with a Label or with null. The handler for this dictionary is
        /// watch_Changed.
        /// </summary>
        private Dictionary<Control, Label> _dictionary;
        /// <summary>
        /// Holds ComboBoxes registered with a GroupBox. The handler is watch_Changed_cmb.
        /// </summary>
        private Dictionary<ComboBox, GroupBox> _cmbdictionary;
        /// <summary>
        /// ストーリーボード情報画面のGRの状態変更を追跡するためのGroupBox用のDictionary。
        /// テキストチェック
        /// </summary>
        private Dictionary<Control, GroupBox> _gbDictionary;
        /// <summary>
        /// ストーリーボード情報画面のGRの状態変更を追跡するためのGroupBox用のDictionary。
        /// チェックボックス
        /// </summary>
        private Dictionary<Control, GroupBox> _gbCheckDictionary;
        /// <summary>
        /// ストーリーボード情報画面のGRの状態変更を追跡するためのGroupBox用のDictionary。
        /// ラジオボタン
        /// </summary>
        private Dictionary<Control, GroupBox> _gbRadioDictionary;
        /// <summary>
        /// Holds ComboBoxes registered with a Label. The handler is watch_Changed_cmb_Lbl.
        /// </summary>
        private Dictionary<ComboBox, Label> _cmbdictionaryForLbl;
        /// <summary>
        /// Holds RadioButtons registered through SetControlRadio. The handler is
        /// watch_Changed_radio_Lbl.
        /// </summary>
        private Dictionary<RadioButton, Label> _gbRadioDictionaryForLbl;

        /// <summary>
        /// Any watch handler sets this to true. It is cleared only through ClearChange or the
        /// IsChanged setter.
        /// </summary>
        private bool _isChanged = false;

        #endregion

        #region cleanup

        // Use C# destructor syntax for finalization code.
        ~CheckEditControl()
        {
            Logger.Debug("~MaterialPageSettingDialog()");
            // The finalizer passes false, so no event handlers are touched from the finalizer
            // thread.
            Dispose(false);
        }

        public void Dispose()
        {
            Logger.Debug("MaterialPageSettingDialog().Dispose");
            Dispose(true);
            // After explicit disposal, this stops the finalizer from later running Dispose(false).
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // Handlers are removed only on explicit disposal. The watched controls are managed
            // objects and are left alone when this runs from the finalizer.
            if (disposing)
            {
                if (_dictionary != null)
                {
                    // Each subscribed control event holds a reference to this object. A handler
                    // left attached keeps this instance alive for as long as the control lives.
                    foreach (Control control in _dictionary.Keys)
                    {
                        // Handlers are removed by checking the control's type. A key of any other
                        // type is only logged, because this branch cannot detach its handler.
                        if (control is TextBox)
                        {
                            ((TextBox) control).TextChanged -= watch_Changed;
                        }
                        else if (control is RadioButton)
                        {
                            ((RadioButton)control).Checked -= watch_Changed;
                        }
                        else
                        {
                            Logger.Warn("Memory leakの可能性有り:" + control.ToString());
                        }
                    }
                    // Nulling the dictionary makes a second Dispose skip this block. It also means
                    // SetControl must not be called after Dispose.
                    _dictionary = null;
                }
                if (_gbDictionary != null)
                {
                    foreach (Control control in _gbDictionary.Keys)
                    {
                        if (control is TextBox)
                        {
                            ((TextBox)control).TextChanged -= watch_Changed_text;
                        }
                        else
                        {
                            Logger.Warn("Memory leakの可能性有り:" + control.ToString());
                        }
                    }
                    _gbDictionary = null;
                }

                if (_gbCheckDictionary != null)
                {
                    foreach (Control control in _gbCheckDictionary.Keys)
                    {
                        // Removing a delegate that was never attached has no effect, so removing
                        // both handlers from RadioButton keys changes nothing for them. CheckBox
                        // keys had both Checked and Unchecked subscribed by SetControl, so both
                        // are removed.
                        if (control is RadioButton)
                        {
                            ((RadioButton)control).Checked -= watch_Changed_radio;
                            ((RadioButton)control).Checked -= watch_Changed_check;
                            ((RadioButton)control).Unchecked -= watch_Changed_check;
                        }
                        else if (control is CheckBox)
                        {
                            ((CheckBox)control).Checked -= watch_Changed_check;
                            ((CheckBox)control).Unchecked -= watch_Changed_check;
                        }
                        else
                        {
                            Logger.Warn("Memory leakの可能性有り:" + control.ToString());
                        }
                    }
                    _gbCheckDictionary = null;
                }

                if (_cmbdictionary != null)
                {
                    foreach (ComboBox control in _cmbdictionary.Keys)
                    {
                        // Dictionary keys cannot be null, so every registered combo box reaches
                        // the unsubscribe branch.
                        if (control != null)
                        {
                            control.SelectionChanged -= watch_Changed_cmb;
                        }
                        else
                        {
                            Logger.Warn("Memory leakの可能性有り:" + control.ToString());
                        }
                    }
                    _cmbdictionary = null;
                }
                if (_gbRadioDictionary != null)
                {
                    foreach (Control control in _gbRadioDictionary.Keys)
                    {
                        if (control is RadioButton)
                        {
                            ((RadioButton)control).Checked -= watch_Changed_radio;
                        }
                        else
                        {
                            Logger.Warn("Memory leakの可能性有り:" + control.ToString());
                        }
                    }
                    _gbRadioDictionary = null;
                }
                if (_cmbdictionaryForLbl != null)
                {
                    foreach (ComboBox control in _cmbdictionaryForLbl.Keys)
                    {
                        if (control != null)
                        {
                            control.SelectionChanged -= watch_Changed_cmb_Lbl;
                        }
                        else
                        {
                            Logger.Warn("Memory leakの可能性有り:" + control.ToString());
                        }
                    }
                    _cmbdictionaryForLbl = null;
                }

                if (_gbRadioDictionaryForLbl != null)
                {
                    foreach (RadioButton control in _gbRadioDictionaryForLbl.Keys)
                    {
                        if (control != null)
                        {
                            control.Checked -= watch_Changed_radio_Lbl;
                        }
                        else
                        {
                            Logger.Warn("Memory leakの可能性有り:" + control.ToString());
                        }
                    }
                    _gbRadioDictionaryForLbl = null;
                }
            }
        }

        #endregion cleanup

        #region CheckHelper

        /// <summary>
        /// All seven dictionaries start empty. Controls must be registered with SetControl before
        /// their edits are tracked.
        /// </summary>
        public CheckEditControl()
        {
            _dictionary = new Dictionary<Control, Label>();
            _cmbdictionary = new Dictionary<ComboBox, GroupBox>();
            _cmbdictionaryForLbl = new Dictionary<ComboBox, Label>();
            _gbDictionary = new Dictionary<Control, GroupBox>();
            _gbCheckDictionary = new Dictionary<Control, GroupBox>();
            _gbRadioDictionary = new Dictionary<Control, GroupBox>();
            _gbRadioDictionaryForLbl = new Dictionary<RadioButton, Label>();
            _isChanged = false;
        }

        /// <summary>
        /// 処理対象コントロール設定
        /// </summary>
        /// <param name="watch">対象コントロール</param>
        /// <param name="bold">対象コントロールの位置を示すラベル</param>
        public void SetControl(TextBox watch, Label bold)
        {
            // Dictionary.Add throws ArgumentException if the same TextBox is registered twice in
            // this dictionary. In that case the handler is not attached a second time, because the
            // subscription comes after Add succeeds.
            _dictionary.Add(watch, bold);
            watch.TextChanged += watch_Changed;
        }

        public void SetControl(TextBox watch)
        {
            // A null Label is allowed as the value; only the key must be non-null.
            _dictionary.Add(watch, null);
            watch.TextChanged += watch_Changed;
        }

        /// <summary>
        /// 処理対象コントロール設定
        /// </summary>
        /// <param name="watch">対象コントロール</param>
        /// <param name="bold">対象コントロールの位置を示すラベル</param>
        public void SetControl(RadioButton watch, GroupBox bold)
        {
            _gbRadioDictionary.Add(watch, bold);
            // Only Checked is watched, so a button becoming unchecked does not flag a change.
            // Picking another button in the group is caught only if that button is registered too.
            watch.Checked += watch_Changed_radio;
        }

        /// <summary>
        /// 処理対象コントロール設定
        /// </summary>
        /// <param name="watch">対象コントロール</param>
        /// <param name="bold">対象コントロールの位置を示すラベル</param>
        public void SetControl(CheckBox watch, GroupBox bold)
        {
            _gbCheckDictionary.Add(watch, bold);
            // A CheckBox can toggle either way, so both Checked and Unchecked mark a change.
            watch.Checked += watch_Changed_check;
            watch.Unchecked += watch_Changed_check;
        }

        /// <summary>
        /// 処理対象コントロール設定
        /// </summary>
        /// <param name="watch">対象コントロール</param>
        /// <param name="bold">対象コントロールの位置を示すラベル</param>
        public void SetControl(TextBox watch, GroupBox bold)
        {
            _gbDictionary.Add(watch, bold);
            // WPF also raises TextChanged when Text is set from code. Filling a screen after
            // registering its controls therefore sets IsChanged, and ClearChange has to be called
            // afterwards.
            watch.TextChanged += watch_Changed_text;
        }

        public void SetControl(ComboBox watch, GroupBox bold)
        {
            _cmbdictionary.Add(watch, bold);
            // SelectionChanged also fires when the selection is set from code, the same as
            // TextChanged does.
            watch.SelectionChanged += watch_Changed_cmb;
        }

        public void SetControl(ComboBox watch, Label bold)
        {
            _cmbdictionaryForLbl.Add(watch, bold);
            watch.SelectionChanged += watch_Changed_cmb_Lbl;
        }

        public void SetControlRadio(RadioButton watch, Label bold)
        {
            _gbRadioDictionaryForLbl.Add(watch, bold);
            watch.Checked += watch_Changed_radio_Lbl;
        }

        #endregion CheckHelper

        #region ClearChange

        #region public method

        public void ClearChange()
        {
            // Only the flag is reset. No event is raised and every subscription stays attached.
            IsChanged = false;
        }

        #endregion

        #endregion

        #region IsChanged

        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // The setter raises no event. WatchControlChanged comes only from the watch
                // handlers, which raise it on every edit, even when IsChanged was already true.
                if (_isChanged != value)
                {
                    _isChanged = value;
                }
            }
        }
        /// <summary>
        /// 変更
        /// </summary>
        public event EventHandler WatchControlChanged;

        /// <summary>
        /// 変更
        /// </summary>
        protected virtual void OnWatchControlChanged(EventArgs e)
        {
            // The null check means raising the event with no subscribers does nothing.
            if (WatchControlChanged != null)
            {
                WatchControlChanged(this, e);
            }
        }

        #endregion

        #region private method

        /// <summary>
        /// 更新検知
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void watch_Changed(object sender, EventArgs e)
        {
            // Each Dispose loop removes its own named handler, so these otherwise identical
            // methods must stay paired with the SetControl overload that subscribed them.
            IsChanged = true;
            OnWatchControlChanged(new EventArgs());
        }

        /// <summary>
        /// 更新検知
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void watch_Changed_text(object sender, EventArgs e)
        {
            // This handler is used for TextBoxes registered with a GroupBox.
            IsChanged = true;
            OnWatchControlChanged(new EventArgs());
        }

        /// <summary>
        /// 更新検知
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void watch_Changed_radio(object sender, EventArgs e)
        {
            // Runs once for each registered radio button that becomes checked. Switching between
            // two registered buttons raises one event, for the newly checked button.
            IsChanged = true;
            OnWatchControlChanged(new EventArgs());
        }

        /// <summary>
        /// 更新検知
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void watch_Changed_check(object sender, EventArgs e)
        {
            // Both checking and unchecking land here. Toggling a box twice raises two events and
            // leaves IsChanged true, even though the value is back where it started.
            IsChanged = true;
            OnWatchControlChanged(new EventArgs());
        }

        /// <summary>
        /// 更新検知
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void watch_Changed_cmb(object sender, EventArgs e)
        {
            // This handler is used for combo boxes registered with a GroupBox.
            IsChanged = true;
            OnWatchControlChanged(new EventArgs());
        }

        /// <summary>
        /// 更新検知
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void watch_Changed_cmb_Lbl(object sender, EventArgs e)
        {
            // This handler is used for combo boxes registered with a Label.
            IsChanged = true;
            OnWatchControlChanged(new EventArgs());
        }

        /// <summary>
        /// 更新検知
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void watch_Changed_radio_Lbl(object sender, EventArgs e)
        {
            // This handler is used for radio buttons registered through SetControlRadio; only
            // their Checked event is watched.
            IsChanged = true;
            OnWatchControlChanged(new EventArgs());
        }
        #endregion

    }
}
