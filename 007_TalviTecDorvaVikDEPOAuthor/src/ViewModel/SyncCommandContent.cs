using System;
using System.Collections.Generic;
using System.Linq;

using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    /// <summary>
    /// スクリプト一覧の行：同期コマンド（ページ・ポインタ）と、その位置・種類・表示するページ。
    /// ページのないコマンド（スライドを削除したもの）はページ名が空
    /// </summary>
    public class SyncCommandContent
    {
        #region Constructor

        public SyncCommandContent(ISyncCommand syncCommand, ISyncPage page)
        {
            SyncCommand = syncCommand;
            PageTitle = page == null ? String.Empty : page.Title;
        }

        #endregion

        #region Property

        public ISyncCommand SyncCommand { get; private set; }

        public long Position
        {
            get { return SyncCommand.Position; }
        }

        // DEPOAuthor(IE)に合わせる
        public string StartTime
        {
            get { return new DateTime(2000, 1, 1).AddMilliseconds(SyncCommand.Position).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC); }
        }

        public string CommandType
        {
            get { return SyncCommand.Type == SyncCommandType.Pointer ? Properties.Resources.LABEL_COMMAND_TYPE_POINTER : Properties.Resources.LABEL_COMMAND_TYPE_PAGE; }
        }

        public string PageTitle { get; private set; }

        #endregion

        #region Function

        /// <summary>
        /// プロジェクトの同期コマンドの一覧（位置順）
        /// </summary>
        public static List<SyncCommandContent> CreateList(ISyncData syncData)
        {
            return syncData.Commands.Select(command => new SyncCommandContent(command, syncData.GetSyncPage(command.ReferencePageId))).ToList();
        }

        #endregion
    }
}
