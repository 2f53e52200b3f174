using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace TalviTec.DorvaVik.Author.DafConvert.Ex
{
    /// <summary>
    /// DAFファイルの読み書き。DAFファイルは無圧縮の zip 形式で、エントリは
    /// "種別/エントリ名"（サブ種別があれば "種別/サブ種別/エントリ名"）の名前で格納します。
    /// エントリ名の中の区切りは "\" のまま残すので、"/" は種別とサブ種別の区切りだけです。
    /// テーブルは UTF-16（BOM 付き）の文字列です。
    /// </summary>
    public class DafStream : IDisposable
    {
        private readonly ZipArchive _archive;

        private Stream _entryStream;

        /// <param name="file">DAFファイル</param>
        /// <param name="isRead">true: 既存のファイルを読み込む、false: 新しく作成する</param>
        public DafStream(string file, bool isRead)
        {
            _archive = isRead
                ? ZipFile.OpenRead(file)
                : new ZipArchive(new FileStream(file, FileMode.Create), ZipArchiveMode.Create);
        }

        /// <summary>
        /// エントリを追加します。続く WriteByString / Write がこのエントリの内容になります
        /// </summary>
        public void AddEntry(DafEntry entry)
        {
            CloseEntry();
            _entryStream = _archive.CreateEntry(GetPath(entry), CompressionLevel.NoCompression).Open();
        }

        /// <summary>
        /// テーブルの内容を書き込みます
        /// </summary>
        public void WriteByString(string text)
        {
            using (StreamWriter writer = new StreamWriter(_entryStream, Encoding.Unicode, 4096, true))
            {
                writer.Write(text);
            }
        }

        /// <summary>
        /// ファイルの内容を書き込みます
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            _entryStream.Write(buffer, offset, count);
        }

        /// <summary>
        /// 格納されているエントリを格納順に返します
        /// </summary>
        public DafFileEntry[] GetEntries()
        {
            return _archive.Entries.Select(e =>
            {
                string[] names = e.FullName.Split('/');
                return new DafFileEntry
                {
                    EntryType = names[0],
                    SubType = names.Length > 2 ? names[1] : null,
                    EntryName = names[names.Length - 1],
                    FileSize = e.Length
                };
            }).ToArray();
        }

        /// <summary>
        /// エントリ（種別、サブ種別、エントリ名で指定）の内容を読み込むストリームを返します。無い場合は null
        /// </summary>
        public Stream Read(DafEntry entry)
        {
            ZipArchiveEntry zipEntry = _archive.GetEntry(GetPath(entry));
            return zipEntry == null ? null : zipEntry.Open();
        }

        /// <summary>
        /// テーブルの内容を読み込みます
        /// </summary>
        public string ReadByString(DafEntry entry)
        {
            using (StreamReader reader = new StreamReader(Read(entry), Encoding.Unicode))
            {
                return reader.ReadToEnd();
            }
        }

        public void Dispose()
        {
            CloseEntry();
            _archive.Dispose();
        }

        private void CloseEntry()
        {
            if (_entryStream != null)
            {
                _entryStream.Dispose();
                _entryStream = null;
            }
        }

        private static string GetPath(DafEntry entry)
        {
            DafFileEntry fileEntry = entry as DafFileEntry;
            if (fileEntry != null && fileEntry.SubType != null)
            {
                return entry.EntryType + "/" + fileEntry.SubType + "/" + entry.EntryName;
            }
            return entry.EntryType + "/" + entry.EntryName;
        }
    }
}
