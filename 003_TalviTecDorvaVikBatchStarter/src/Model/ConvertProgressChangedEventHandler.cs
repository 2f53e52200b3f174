namespace TalviTec.DorvaVik.BatchStarter.Model
{
    /// <summary>個々のファイルコンバートの進行状況を通知するイベントを処理するメソッドを表します。</summary>
    public delegate void ConvertProgressChangedEventHandler(object sender, ConvertProgressChangedEventArgs e);
}
