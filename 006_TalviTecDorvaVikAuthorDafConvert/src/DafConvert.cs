using System;
using TalviTec.DorvaVik.Author.DafConvert.Filters;
using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.DafConvert
{

    /// <summary>
    /// DefCommクラスの非同期呼び出し用デリゲート
    /// (Dafファイルをビデオから変換する)
    /// </summary>
    public delegate void CreateDafFromVideoAsyncDelegate(
        String dafFile, String workFolder, ConvertParameter convertParameter,
        String videFile, MetaDataItem metaData);

    /// <summary>
    /// DefCommクラスの非同期呼び出し用デリゲート
    /// (Dafファイルをプロジェクトから変換する)
    /// </summary>
    public delegate void CreateDafFromProjectAsyncDelegate(
        String dafFile, String workFolder, ConvertParameter convertParameter,
        String projectFile);

    /// <summary>
    /// エンコード経過通知用デリゲート
    /// </summary>
    public delegate void MfEncodeProgressHandler(double Progress);
}
