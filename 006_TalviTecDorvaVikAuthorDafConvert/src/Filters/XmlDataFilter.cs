/*
 * Writes the collected conversion data as XML files into the project folder and records in the
 * material data which of those files exist. Execute deletes the intermediate WMV file, clears
 * WmvFile and checks for abort. It then writes the Mbase, metadata, sync, time-index and
 * voice-index objects, each into its own subfolder, skipping any that are null. The material
 * object is written last, after UpdateMdMaterial has set its OptionFlag from the files found on
 * disk. The flag therefore also covers files left from earlier conversions.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Server;
using log4net;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    /// <summary>
    /// Mgmtデータ、Contデータ、メディアデータ用Xml生成フィルターです
    /// </summary>
    public class XmlDataFilter : AbstractConvertFilter, IConvertFilter
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 処理が完了された事を通知するイベントです
        /// </summary>
        public event EventHandler<EventArgs> FilterCompletedEvent;

        /// <summary>
        /// 処理が進行した事を通知するイベントです
        /// </summary>
        public event EventHandler<EventArgs> FilterProgressEvent;

        /// <summary>
        /// メイン処理メソッドです
        /// </summary>
        /// <param name="context"></param>
        public void Execute(ConvertContext context)
        {
            Logger.Debug("XmlDataFilter Execute() Start");
            if (FilterProgressEvent != null)
            {
                FilterProgressArgs arg = new FilterProgressArgs();
                arg.Message = "XmlDataFilter";
                arg.Progress = 0;
                FilterProgressEvent(null, arg);
            }

            // 作成途中の動画ファイル(wmv)は削除
            if (File.Exists(context.WmvFile))
            {
                // File.Exists returns false for a null or empty path, so a missing WmvFile skips
                // the delete. After deletion the context holds an empty string instead of the
                // removed path.
                Logger.Debug("Delete TempFile(wmv):" + context.WmvFile);
                File.Delete(context.WmvFile);
                context.WmvFile = "";
            }

            // Abort is checked only after the delete, so an abort at this point still removes the
            // WMV file but writes no XML.
            CheckAborted();

            CreateXml(context.MdData.MbaseOption, context.ProjectFolder, DafConvertResource.FOLDER_NAME_MBASE, DafConvertResource.FILENAME_MBASE);
            CreateXml(context.MdData.MetaDataItem, context.ProjectFolder, DafConvertResource.FOLDER_NAME_METADATA, DafConvertResource.FILE_NAME_METADATA);
            CreateXml(context.MdData.SyncOption, context.ProjectFolder, DafConvertResource.FOLDER_NAME_SYNC, DafConvertResource.FILE_NAME_SYNC);
            CreateXml(context.MdData.TimeIndexTableOption, context.ProjectFolder, DafConvertResource.FOLDER_NAME_TIME_INDEX, DafConvertResource.FILE_NAME_TIME_INDEX);
            CreateXml(context.MdData.VoiceIndexOption, context.ProjectFolder, DafConvertResource.FOLDER_NAME_VOICE_INDEX, DafConvertResource.FILE_NAME_VOICE_INDEX);

            //既存の資料情報(mdMaterial)に、Xmlファイルの存在チェック後にOptionFlagに値をセットしてから上書きして保存
            //※これにより、連続変換で差分抽出が出来るようになる
            if (context.MdData.MdMaterial != null)
            {
                context.MdData.MdMaterial = UpdateMdMaterial(context.MdData.MdMaterial, context.ProjectFolder);
            }
            // CreateXml returns without writing when MdMaterial is null.
            CreateXml(context.MdData.MdMaterial, context.ProjectFolder, DafConvertResource.FOLDER_NAME_MATERIAL, DafConvertResource.FILE_NAME_MATERIAL);

            if (FilterCompletedEvent != null)
            {
                FilterProgressArgs arg = new FilterProgressArgs();
                arg.Message = "XmlDataFilter";
                arg.Progress = 100;
                FilterCompletedEvent(null, arg);
            }

            Logger.Debug("XmlDataFilter Execute() End");
        }

        /// <summary>
        /// XmlDataFilter実行結果に基づいて、資料情報(mdMaterial)のOptionFlagを更新して返します。
        /// </summary>
        /// <param name="mdMaterial"></param>
        /// <param name="projectFolder"></param>
        private MdMaterial UpdateMdMaterial(MdMaterial mdMaterial, string projectFolder)
        {
            // The flag is rebuilt from zero, so bits for files that no longer exist are dropped.
            // Mbase sets 1 and 2, voice index 4, time index 8, and sync 16; Mbase plus sync gives
            // 3 | 16 = 19. The metadata file sets no bit.
            int newOptionFlag = 0;

            if (ExistsXml(projectFolder, DafConvertResource.FOLDER_NAME_MBASE, DafConvertResource.FILENAME_MBASE))
            {
                newOptionFlag |= 2;
                newOptionFlag |= 1;
            }
            if (ExistsXml(projectFolder, DafConvertResource.FOLDER_NAME_VOICE_INDEX, DafConvertResource.FILE_NAME_VOICE_INDEX))
            {
                newOptionFlag |= 4;
            }
            if (ExistsXml(projectFolder, DafConvertResource.FOLDER_NAME_SYNC, DafConvertResource.FILE_NAME_SYNC))
            {
                newOptionFlag |= 16;
            }
            if (ExistsXml(projectFolder, DafConvertResource.FOLDER_NAME_TIME_INDEX, DafConvertResource.FILE_NAME_TIME_INDEX))
            {
                newOptionFlag |= 8;
            }

            mdMaterial.OptionFlag = newOptionFlag;
            return mdMaterial;
        }

        /// <summary>
        /// プロジェクトフォルダに指定のフォルダ、フォルダ内に指定のファイルが存在するかどうかを判定します
        /// </summary>
        /// <param name="projectFolder"></param>
        /// <param name="folderName"></param>
        /// <param name="fileName"></param>
        private bool ExistsXml(string projectFolder, string folderName, string fileName)
        {
            string filePathname = Path.Combine(Path.Combine(projectFolder, folderName), fileName);
            return File.Exists(filePathname);
        }

        /// <summary>
        /// Xml生成をします
        /// </summary>
        /// <param name="data"></param>
        /// <param name="projectFolder"></param>
        protected void CreateXml(IXmlString data, string projectFolder, string folderName, string fileName)
        {
            // A null data object leaves any file already in the project folder, such as one from
            // the extracted project, in place.
            if (data == null)
            {
                return;
            }
            WriteXml(GetDataFile(projectFolder, folderName, fileName), data);
        }

        /// <summary>
        /// Xmlを出力します
        /// </summary>
        /// <param name="file"></param>
        /// <param name="data"></param>
        private static void WriteXml(string file, IXmlString data)
        {
            // Passing false replaces any existing file. Encoding.Unicode writes UTF-16
            // little-endian with a byte order mark at the start.
            using (StreamWriter writer = new StreamWriter(file, false, Encoding.Unicode))
            {
                writer.Write(data.ToXml());
            }
        }

        /// <summary>
        /// データファイルを取得します
        /// </summary>
        /// <param name="projectFolder"></param>
        /// <param name="folderName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static string GetDataFile(string projectFolder, string folderName, string fileName)
        {
            string parentFolder = Path.Combine(projectFolder, folderName);
            // The subfolder is created on demand, so each data type can be written into a newly
            // created project folder.
            if (!Directory.Exists(parentFolder))
            {
                Directory.CreateDirectory(parentFolder);
            }
            return Path.Combine(parentFolder, fileName);
        }
    }
}
