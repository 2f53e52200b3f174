using System.Collections.Generic;
using System.IO;
using System.Linq;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.BatchStarter.Properties;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.BatchStarter.Model
{
    /// <summary>
    /// 一覧ファイル (.csv / .txt) を読むクラスです。書式は <see cref="CsvParameter"/> を参照。
    /// 受け付けられない行があれば、その行番号を入れたメッセージの MdParameterException を投げます。
    /// </summary>
    public class CSV : ICSV
    {
        /// <summary>1 行の項目数です。</summary>
        private const int ITEM_COUNT = 5;

        /// <summary>一覧ファイルを読み、1 行 1 件のコンバートパラメータを返します。</summary>
        public CsvParameter[] Parse(string filePath)
        {
            if (!File.Exists(filePath))
                throw new MdParameterException(Resources.MSG_EX_NOTHING_FILE);
            string extension = Path.GetExtension(filePath).ToLower();
            if (extension != ".csv" && extension != ".txt")
                throw new MdParameterException(Resources.MSG_EX_ANOTHER_FILE_EXTENSION);

            var csvParams = new List<CsvParameter>();
            string[] lines = File.ReadAllLines(filePath);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length != 0)
                    csvParams.Add(ParseLine(lines[i], i + 1));
            }
            // An empty list is refused here with its own message.
            if (csvParams.Count == 0)
                throw new MdParameterException(Resources.MSG_EX_NOTHING_RECORD);
            return csvParams.ToArray();
        }

        /// <summary>1 行を読みます。</summary>
        private CsvParameter ParseLine(string line, int lineNo)
        {
            string[] items = line.Split(',').Select(item => item.Trim().Trim('"')).ToArray();
            if (items.Length != ITEM_COUNT)
                throw LineError(Resources.MSG_EX_ILLEGAL_ITEM, lineNo);
            if (items[0].Length == 0 || items[1].Length == 0)
                throw LineError(Resources.MSG_EX_NOTHING_PATH_DATA, lineNo);
            if (items[2].Length == 0 || items[3].Length == 0 || items[4].Length == 0)
                throw LineError(Resources.MSG_EX_NOTHING_MUST_DATA, lineNo);
            if (Path.GetExtension(items[1]).ToLower() != ".daf")
                throw LineError(Resources.MSG_MISS_FILE_EXT, lineNo);

            int voice;
            if (!int.TryParse(items[3], out voice) || voice < (int)VoiceIndexType.Japanese || voice > (int)VoiceIndexType.Both)
                throw LineError(Resources.MSG_MISS_VOICEINDEX_VALUE, lineNo);
            int profileNo;
            int sliderImageWidth;
            if (!int.TryParse(items[2], out profileNo) || !int.TryParse(items[4], out sliderImageWidth))
                throw LineError(Resources.MSG_MISS_SPAN_INT_VALUE, lineNo);

            var convertParameter = new ConvertParameter { VoiceIndexType = (VoiceIndexType)voice };
            try
            {
                // The setters check the ranges that the converter accepts.
                convertParameter.ProfileNo = profileNo;
                convertParameter.SliderImageWidth = sliderImageWidth;
            }
            catch (MdParameterException ex)
            {
                throw new MdParameterException(string.Format(Resources.MSG_MISS_SPAN_VALUE, lineNo, ex.Message), ex);
            }
            return new CsvParameter { ProjectFile = items[0], DafFile = items[1], ConvertParameter = convertParameter };
        }

        /// <summary>行番号を入れたメッセージの例外を作ります。</summary>
        private static MdParameterException LineError(string format, int lineNo)
        {
            return new MdParameterException(string.Format(format, lineNo));
        }
    }
}
