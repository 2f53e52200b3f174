/*
 * Runs UI commands and keeps the undo and redo history. Do looks up the command's
 * UiCommandAttribute and then either runs and stacks the command, just runs it, or, for NoUndo,
 * runs it and wipes history when forced and otherwise hands it back through
 * NoUndoCommandRequested. Undo and Redo each pop the last element of one list, call the command's
 * Undo or Redo, and push it onto the other list. Every list change raises the matching count event
 * when it has subscribers.
 */
using System;
using System.Collections.Generic;

using TalviTec.DorvaVik.Framework;
using log4net;
using System.Reflection;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// IUiCommandProcessorインターフェースの実装クラス
    /// </summary>
    public class UiCommandProcessor : IUiCommandProcessor, IDisposable
    {
        #region "private fields"
        /// <summary>
        /// ロガー
        /// </summary>
        static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Undoコマンドスタック
        /// </summary>
        private List<IUndoableUiCommand> _undoCommandList;

        /// <summary>
        /// Redoコマンドスタック
        /// </summary>
        private List<IUndoableUiCommand> _redoCommandList;
        #endregion

        #region "IUiCommandProcessor members"
        /// <summary>
        /// Undoコマンドスタック更新時通知イベント
        /// </summary>
        public event CommandStackChangedEventHandler UndoCommandStackChanged;

        /// <summary>
        /// Redoコマンドスタック更新時通知イベント
        /// </summary>
        public event CommandStackChangedEventHandler RedoCommandStackChanged;

        /// <summary>
        /// キャプチャ済みのデータに影響を及ぼすコマンド実行時、
        /// 呼出し側でその影響を解消するためのイベント
        /// </summary>
        public event NoUndoCommandRequestedEventHandler NoUndoCommandRequested;
        #endregion "IUiCommandProcessor members"
        #region "Constructors, Destructors"
        /// <summary>
        /// ユーザーインターフェースコマンドプロセッサクラスの新しいインスタンスを初期化する
        /// </summary>
        public UiCommandProcessor()
        {
            // Both lists start empty, so Undo and Redo return null until something is stacked.
            _undoCommandList = new List<IUndoableUiCommand>();
            _redoCommandList = new List<IUndoableUiCommand>();
        }


        /// <summary>
        /// ユーザーインターフェースコマンドプロセッサクラスのデストラクタ
        /// </summary>
        ~UiCommandProcessor()
        {
            // Dispose(false) does nothing, because only the disposing branch has work, so the
            // finalizer only logs.
            Logger.Debug("~UICommandProcessor()");
            // アンマネージリソースの明示的な開放を行う。
            this.Dispose(false);
        }

        /// <summary>
        /// UiCommandProcessorクラスの明示的解放メソッド。
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("UICommandProcessor.Dispose()");
            // アンマネージリソースの明示的な開放を行う。
            this.Dispose(true);
            // ガベージコレクタによって解放コードが二度呼び出される事を抑止する。
            GC.SuppressFinalize(this);
        }
        #endregion "Constructors, Destructors"


        /// <summary>
        /// UICommandProcessorクラスの実際の解放処理を行うメソッド。
        /// </summary>
        /// <param name="disposing">マネージリソースを明示的に開放する場合は「true」</param>
        protected virtual void Dispose(bool disposing)
        {
            // Nulling the lists ends the instance's use: a later Undo, Redo or stacking Do would
            // dereference null, so the processor must not be used after Dispose.
            if (disposing)
            {
                _redoCommandList = null;
                _undoCommandList = null;
            }
        }

        #region "IUiCommandProcessor members"
        /// <summary>
        /// 変更を元に戻す
        /// </summary>
        /// <returns></returns>
        public IUndoableUiCommand Undo()
        {
            // Empty history is not an error: null is returned and no event fires.
            if (_undoCommandList.Count == 0)
                // 何もしない
                return null;

            IUndoableUiCommand undoneCommand = _undoCommandList[_undoCommandList.Count - 1];
            // The command's Undo runs before any list changes, so if it throws, both stacks stay
            // as they were.
            undoneCommand.Undo();

            // Pushing onto redo before popping undo raises RedoCommandStackChanged first. Example:
            // with 3 undo entries and 0 redo, listeners see redo count 1, then undo count 2.
            AddRedoCommand(undoneCommand);
            _undoCommandList.RemoveAt(_undoCommandList.Count - 1);

            if (UndoCommandStackChanged != null)
                UndoCommandStackChanged(this, new CommandStackEventArgs(_undoCommandList.Count));

            return undoneCommand;
        }

        /// <summary>
        /// 取り消した変更をやり直す
        /// </summary>
        /// <returns></returns>
        public IUndoableUiCommand Redo()
        {
            if (_redoCommandList.Count == 0)
                // 何もしない
                return null;

            IUndoableUiCommand redoneCommand = _redoCommandList[_redoCommandList.Count - 1];
            redoneCommand.Redo();

            // Unlike a new Normal command, this does not clear the redo list, so the remaining
            // redo entries survive; it may still drop the oldest undo entry if the limit is
            // exceeded.
            AddUndoCommand(redoneCommand);

            _redoCommandList.RemoveAt(_redoCommandList.Count - 1);

            if (RedoCommandStackChanged != null)
                RedoCommandStackChanged(this, new CommandStackEventArgs(_redoCommandList.Count));

            return redoneCommand;
        }

        /// <summary>
        /// IUiCommandインターフェースの実装オブジェクトを使用して変更を加える
        /// </summary>
        /// <param name="command">実装したコマンドオブジェクト</param>
        public void Do(IUiCommand command)
        {
            Do(command, false);
        }

        /// <summary>
        /// IUiCommandインターフェースの実装オブジェクトを使用して変更を加える
        /// </summary>
        /// <param name="command">実装したコマンドオブジェクト</param>
        /// <param name="isForced">いかなるコマンドタイプでも必ず実行する場合はtrue。負のフラグではない。</param>
        public void Do(IUiCommand command, bool isForced)
        {
            //
            // UiCommnadのタイプによって対応する。
            // Normal   : 即時実行                                 / undo可。
            // NoChange : 外観の変化のための実行                   / undo不可。
            // ExecTask : 処理の実行                               / undo不可。
            // NoUndo   : 強制実行時はスタックをクリアして実行、
            //            それ以外は呼出し側に通知する             / undo不可。
            //
            if (command == null)
                return;

            // 呼出し側で作ったコマンドはタイプが分からないので属性を見る。
            foreach (Attribute atb in command.GetType().GetCustomAttributes(true))
            {
                // Every attribute is checked, so a command type with no UiCommandAttribute falls
                // through the loop and is neither run nor reported.
                UiCommandAttribute uca = atb as UiCommandAttribute;
                if (uca != null)
                {
                    switch (uca.CommandType)
                    {
                        case UiCommandType.Normal:
                            // The command runs before it is stacked, so a Do that throws leaves
                            // history untouched. A Normal command that is not IUndoableUiCommand
                            // still runs and clears redo, but is not stacked.
                            command.Do();
                            AddUndoCommand(command);
                            ClearRedoCommandList();
                            break;

                        case UiCommandType.NoChange:
                        // NoChange and ExecTask run without touching either list or raising stack
                        // events.
                        case UiCommandType.ExecTask:
                            command.Do();
                            break;

                        case UiCommandType.NoUndo:
                            // Unforced, nothing runs: the command goes out in
                            // NoUndoCommandRequested, and if no one subscribes it is dropped.
                            // Forced, it runs and then both stacks are emptied.
                            if (isForced == true)
                            {
                                command.Do();
                                ClearUndoCommandList();
                                ClearRedoCommandList();
                            }
                            else
                            {
                                if (NoUndoCommandRequested != null)
                                    NoUndoCommandRequested(this, new NoUndoCommandEventArgs(command));
                            }
                            break;
                    }
                }
            }
        }
        #endregion "IUiCommandProcessor members"

        #region "Comman Undo operations"
        /// <summary>
        /// ユーザーインターフェースコマンドをUndo可能スタックに追加する
        /// </summary>
        /// <param name="command"></param>
        private void AddUndoCommand(IUiCommand command)
        {
            // Commands that are not IUndoableUiCommand are ignored, with no event raised.
            if (!(command is IUndoableUiCommand))
                return;

            _undoCommandList.Add((IUndoableUiCommand)command);
            // The limit is parsed from the COMMAND_STACK_COUNT resource on every push, and
            // int.Parse throws if that string is not an integer. Beyond the limit, the oldest
            // entry at index 0 is removed: with limit N, the push that makes the count N+1 brings
            // it back to N.
            if (_undoCommandList.Count > int.Parse(UiHelperRsc.COMMAND_STACK_COUNT))
                _undoCommandList.RemoveAt(0);

            if (UndoCommandStackChanged != null)
                UndoCommandStackChanged(this, new CommandStackEventArgs(_undoCommandList.Count));
        }

        /// <summary>
        /// ユーザーインターフェースコマンドをRedo可能スタックに追加する
        /// </summary>
        /// <param name="command"></param>
        private void AddRedoCommand(IUiCommand command)
        {
            if (!(command is IUndoableUiCommand))
                return;

            // The redo list is not trimmed; it grows only through Undo and is emptied by each new
            // Normal command or forced NoUndo command.
            _redoCommandList.Add((IUndoableUiCommand)command);

            if (RedoCommandStackChanged != null)
                RedoCommandStackChanged(this, new CommandStackEventArgs(_redoCommandList.Count));
        }

        /// <summary>
        /// Undoコマンドスタックをクリアする
        /// </summary>
        private void ClearUndoCommandList()
        {
            _undoCommandList.Clear();
            if (UndoCommandStackChanged != null)
                UndoCommandStackChanged(this, new CommandStackEventArgs(0));
        }

        /// <summary>
        /// Redoコマンドスタックをクリアする
        /// </summary>
        private void ClearRedoCommandList()
        {
            // Called after every Normal command, so redo listeners get a 0 count on each new
            // undoable action, even if the list was already empty.
            _redoCommandList.Clear();
            if (RedoCommandStackChanged != null)
                RedoCommandStackChanged(this, new CommandStackEventArgs(0));
        }
        #endregion End of "Comman Undo operations"
    }
}
