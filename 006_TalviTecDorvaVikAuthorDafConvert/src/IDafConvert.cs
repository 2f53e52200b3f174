using System;
using TalviTec.DorvaVik.Server;
namespace TalviTec.DorvaVik.Author.DafConvert
{
    /// <summary>
    /// フォーマット変換DLLのインターフェース
    /// </summary>
    public interface IDafConvert : IDisposable
    {
        /// <summary>
        /// DafファイルをビデオファイルMdDataから作成する
        /// </summary>
        /// <param name="dafFile">Dafファイル名</param>
        /// <param name="workFolder">作業フォルダ(Dafファイルの生成に使用する)</param>
        /// <param name="convertParameter">フィルタパラメータ情報</param>
        /// <param name="videoFile">WMVファイル名</param>
        /// <param name="metaData">MDデータ</param>
        void CreateDafFromVideo(string dafFile, string workFolder, ConvertParameter convertParameter,
            string videoFile, MetaDataItem metaData);

        /// <summary>
        /// DafファイルをProject XMLから作成する
        /// </summary>
        /// <param name="dafFile">Dafファイル名</param>
        /// <param name="workFolder">作業フォルダ(Dafファイルの生成に使用する)</param>
        /// <param name="convertParameter">フィルタパラメータ情報</param>
        /// <param name="projectFile">ProjectXMLファイル名</param>
        void CreateDafFromProject(string dafFile, string workFolder, ConvertParameter convertParameter,
            string projectFile);

        /// <summary>
        /// フォーマット変換を中止する
        /// </summary>
        void Abort();

        /// <summary>
        /// 終了イベント
        /// </summary>
        event EventHandler<System.EventArgs> CompletedEvent;

        /// <summary>
        /// 途中経過イベント
        /// </summary>
        event EventHandler<System.EventArgs> ProgressEvent;
    }
}
