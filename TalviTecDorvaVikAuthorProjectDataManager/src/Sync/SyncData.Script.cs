using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 同期コマンドスクリプト：1行に1コマンド（UTF-8、空行は読み飛ばす）
    /// <code>
    /// 位置(ミリ秒),page,ページID
    /// 位置(ミリ秒),pointer,ページID,X,Y,色(none|blue|red|green)
    /// </code>
    /// </summary>
    public partial class SyncData
    {
        private const string SCRIPT_PAGE = "page";
        private const string SCRIPT_POINTER = "pointer";

        public void ExportSyncCommandScript(string filePath)
        {
            StringBuilder script = new StringBuilder();
            foreach (SyncCommand command in _commands)
            {
                script.Append(ToScriptLine(command)).AppendLine();
            }
            try
            {
                File.WriteAllText(filePath, script.ToString(), Encoding.UTF8);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                throw new MdApplicationException(ex.Message, ex);
            }
        }

        public void ImportSyncCommandScript(string filePath)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(filePath, Encoding.UTF8);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                throw new MdApplicationException(ex.Message, ex);
            }

            _commands = new List<SyncCommand>();
            int valid = 0;
            int invalidPageId = 0;
            int invalidFormat = 0;
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                SyncCommand command = ParseScriptLine(line);
                if (command == null)
                {
                    invalidFormat++;
                    continue;
                }
                try
                {
                    if (GetSyncPage(command.ReferencePageId) == null)
                    {
                        throw new MdOperationForbiddenException();
                    }
                    Insert(command, ++_maxCommandId);
                    valid++;
                }
                catch (MdOperationForbiddenException)
                {
                    // ページがない、またはポインタのページがその位置で表示しているページでない
                    invalidPageId++;
                }
            }
            SyncCommandScriptImported?.Invoke(this, new ScriptImportedEventArgs(valid, invalidPageId, invalidFormat));
        }

        private static string ToScriptLine(SyncCommand command)
        {
            PointerCommand pointer = command as PointerCommand;
            if (pointer == null)
            {
                return string.Join(",", command.Position, SCRIPT_PAGE, command.ReferencePageId);
            }
            return string.Join(",", pointer.Position, SCRIPT_POINTER, pointer.ReferencePageId,
                pointer.X.ToString("R", CultureInfo.InvariantCulture), pointer.Y.ToString("R", CultureInfo.InvariantCulture),
                pointer.Color.ToString().ToLower());
        }

        /// <summary>
        /// スクリプトの1行を読む（書式が正しくなければ null）
        /// </summary>
        private static SyncCommand ParseScriptLine(string line)
        {
            string[] fields = line.Split(',').Select(field => field.Trim()).ToArray();
            long position;
            int pageId;
            if (fields.Length < 3 || !long.TryParse(fields[0], NumberStyles.None, CultureInfo.InvariantCulture, out position)
                || !int.TryParse(fields[2], NumberStyles.None, CultureInfo.InvariantCulture, out pageId))
            {
                return null;
            }
            if (fields[1] == SCRIPT_PAGE && fields.Length == 3)
            {
                return new PageCommand(0, pageId, position);
            }
            float x;
            float y;
            PointerColor color;
            if (fields[1] == SCRIPT_POINTER && fields.Length == 6
                && float.TryParse(fields[3], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && float.TryParse(fields[4], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
                && fields[5].All(char.IsLetter) && Enum.TryParse(fields[5], true, out color))
            {
                return new PointerCommand(0, pageId, position, x, y, color, 0);
            }
            return null;
        }
    }
}
