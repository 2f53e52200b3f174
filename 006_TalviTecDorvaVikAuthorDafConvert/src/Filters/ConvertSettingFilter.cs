/*
 * Loads three integer conversion settings from ConvertSettings.xml in the entry assembly's folder
 * into context.ConvertParameter. Execute runs the load only when the context names a source video,
 * or when the project's "project" folder holds VideoSrc.xml or AudioSrc.xml, and raises start and
 * completion events around it. Each value is read by XPath under /settings/convertParameter and
 * parsed as an int. Any failure becomes a DafConvertException naming the settings file.
 */
using System;
using System.Reflection;
using System.IO;
using System.Xml;
using log4net;

using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.DafConvert.Ex;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Author.ProjectConvert;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    public class ConvertSettingFilter : AbstractConvertFilter, IConvertFilter
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public event EventHandler<EventArgs> FilterCompletedEvent;

        public event EventHandler<EventArgs> FilterProgressEvent;

        public void Execute(ConvertContext context)
        {
            Logger.Debug("ConvertSettingFilter Execute() Start");
            // Execute skips only when all three are absent: with no source video and neither XML
            // file, it returns before the abort check and raises no event.
            if (string.IsNullOrEmpty(context.SourceVideoFile) &&
                !System.IO.File.Exists(System.IO.Path.Combine(context.ProjectFolder, "project", "VideoSrc.xml")) &&
                !System.IO.File.Exists(System.IO.Path.Combine(context.ProjectFolder, "project", "AudioSrc.xml")))
            {
                return;
            }
            this.CheckAborted();

            // 開始通知
            if (this.FilterProgressEvent != null)
            {
                FilterProgressArgs args = new FilterProgressArgs();
                args.Message = "ConvertSettingFilter";
                args.Progress = 0;
                this.FilterProgressEvent(null, args);
            }

            this.UpdateParameter(context);

            // 終了通知
            if (this.FilterCompletedEvent != null)
            {
                FilterProgressArgs args = new FilterProgressArgs();
                args.Message = "ConvertSettingFilter";
                args.Progress = 100;
                this.FilterCompletedEvent(null, args);
            }
            Logger.Debug("ConvertSettingFilter Execute() End");
        }

        /// <summary>
        /// 変換パラメータ更新
        /// </summary>
        /// <param name="context">コンテキスト</param>
        private void UpdateParameter(ConvertContext context)
        {
            Logger.Debug("CpmvertSettingFilter UpdateParameter()");
            string file = GetSettingFile();
            XmlDocument xmlDocument = new XmlDocument();
            // A null resolver keeps Load from fetching external DTDs or entities.
            xmlDocument.XmlResolver = null;
            try
            {
                // A missing or malformed file fails here and is reported by the outer catch
                // together with the file path.
                xmlDocument.Load(file);
                try
                {
                    // Values are assigned one at a time, so a failure on a later one leaves the
                    // earlier ones already updated in the context.
                    context.ConvertParameter.SliderAppletWidth = GetValue(xmlDocument,
                        DafConvertResource.SETTING_PARAM_NAME_SLIDER_APPLET_WIDTH);
                }
                catch (Exception e)
                {
                    // The outer catch also catches this one, so the final message is EX_SETTING
                    // with the file path, wrapping EX_SETTING_INVALID with the parameter name,
                    // which wraps the original error.
                    throw new DafConvertException(string.Format(
                        DafConvertResource.EX_SETTING_INVALID,
                        DafConvertResource.SETTING_PARAM_NAME_SLIDER_APPLET_WIDTH,
                        e.Message), e);
                }
                try
                {
                    context.ConvertParameter.MangaColumn = GetValue(xmlDocument,
                        DafConvertResource.SETTING_PARAM_NAME_MANGA_COLUMN);
                }
                catch (Exception e)
                {
                    throw new DafConvertException(string.Format(
                        DafConvertResource.EX_SETTING_INVALID,
                        DafConvertResource.SETTING_PARAM_NAME_MANGA_COLUMN,
                        e.Message), e);
                }
                try
                {
                    context.ConvertParameter.MangaRow = GetValue(xmlDocument,
                        DafConvertResource.SETTING_PARAM_NAME_MANGA_ROW);
                }
                catch (Exception e)
                {
                    throw new DafConvertException(string.Format(
                        DafConvertResource.EX_SETTING_INVALID,
                        DafConvertResource.SETTING_PARAM_NAME_MANGA_ROW,
                        e.Message), e);
                }
                
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new DafConvertException(
                    string.Format(DafConvertResource.EX_SETTING, file, e.Message), e);
            }
        }

        /// <summary>
        /// 値を取得する。
        /// </summary>
        /// <param name="xmlDocument">変換設定XML</param>
        /// <param name="name">パラメータ名</param>
        /// <returns></returns>
        private int GetValue(XmlDocument xmlDocument, string name)
        {
            // For a name "x" the path is "/settings/convertParameter/x"; the names come from the
            // resource strings.
            string xpath = string.Format("/settings/convertParameter/{0}",
                                         name);

            XmlNode node = xmlDocument.SelectSingleNode(xpath);
            if (node == null)
            {
                throw new DafConvertException(
                    string.Format(DafConvertResource.EX_SETTING_NO_NODE, xpath));
            }
            // Int32.Parse with the default style accepts surrounding whitespace and a sign, so "
            // 240 " gives 240. "240px" or an empty element throws FormatException, and a value
            // outside the int range throws OverflowException.
            return Int32.Parse(node.InnerText);
        }

        /// <summary>
        /// 設定ファイルのパスを取得する
        /// </summary>
        /// <returns>設定ファイルパス</returns>
        private string GetSettingFile()
        {
            // The settings file is looked up next to the running executable, not in the project
            // folder.
            return Path.Combine(GetCurrentFolder(), "ConvertSettings.xml");
        }

        /// <summary>
        /// 実行しているExeのフォルダパスを取得する
        /// </summary>
        /// <returns>フォルダパス</returns>
        private string GetCurrentFolder()
        {
            Logger.Debug("ConvertSettingFilter GetCurrentFolder()");
            // Uses the entry assembly, so the folder is that of the started program even when this
            // code runs from a library.
            string assemblyPath = System.Reflection.Assembly.GetEntryAssembly().Location;
            Logger.Debug("AssemblyPath:" + assemblyPath);
            string currentPath = Path.GetDirectoryName(assemblyPath);
            Logger.Debug("currentPath:" + currentPath);
            // Returns the same directory that was logged as currentPath.
            return Path.GetDirectoryName(assemblyPath);
        }
    }
}
