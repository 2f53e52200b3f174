namespace TalviTec.DorvaVik.BatchStarter.Model
{
    /// <summary>ファイル一括コンバートの完了 (または中断) を通知するイベントを処理するメソッドを表します。</summary>
    public delegate void BatchConvertCompletedEventHandler(object sender, BatchConvertCompletedEventArgs e);
}
