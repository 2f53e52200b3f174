using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.ProjectManager;

namespace TalviTec.DorvaVik.BatchStarter.Model
{
    /// <summary>
    /// 1 件の DAF ファイルコンバートを行うクラスです。ワーカースレッドで ProxyConvert を使い、
    /// 実行ファイルの横にあるコンバートプロセスでプロジェクトファイルから DAF ファイルを作成します。
    /// </summary>
    public class DafConverter : IDafConverter
    {
        /// <summary>実行中のコンバートを保持します。</summary>
        private ProxyConvert _convert;

        /// <summary>DafConverter クラスの新しいインスタンスを初期化します。</summary>
        /// <param name="depoMgr">起動時に作成した DepoMgr (ライセンス確認済み)</param>
        public DafConverter(IDepoMgr depoMgr)
        {
        }

        /// <summary>コンバートが完了した時に発生します (ワーカースレッドから)。</summary>
        public event AsyncCompletedEventHandler ConvertCompleted = delegate { };

        /// <summary>コンバートを開始します。</summary>
        public void ConvertAsync(CsvParameter csvParameter)
        {
            // A new ProxyConvert for each job, disposed when the job ends.
            var convert = new ProxyConvert();
            _convert = convert;
            ThreadPool.QueueUserWorkItem(state =>
            {
                Exception error = null;
                try
                {
                    using (convert)
                    {
                        convert.CreateDafFromProject(csvParameter.DafFile, Path.GetTempPath(),
                                                     csvParameter.ConvertParameter, csvParameter.ProjectFile);
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                ConvertCompleted(this, new AsyncCompletedEventArgs(error, error is DafConvertAbortException, csvParameter));
            });
        }

        /// <summary>実行中のコンバートを中断します。</summary>
        public void Abort()
        {
            ProxyConvert convert = _convert;
            if (convert != null)
                convert.Abort();
        }
    }
}
