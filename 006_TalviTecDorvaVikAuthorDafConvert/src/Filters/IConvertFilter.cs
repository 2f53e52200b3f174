using System;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
   /// <summary>
   /// フィルタ処理のインターフェース
   /// </summary>
   public interface IConvertFilter : IDisposable
   {
      #region Methods

      /// <summary>
      /// フィルタ処理を実行する
      /// </summary>
      /// <param name="context">変換情報</param>
      void Execute(ConvertContext context);

      /// <summary>
      /// フィルタ処理を中断する
      /// </summary>
      void Abort();

      #endregion

      #region Events

      /// <summary>
      /// 完了イベント
      /// </summary>
      event EventHandler<System.EventArgs> FilterCompletedEvent;

      /// <summary>
      /// 経過イベント
      /// </summary>
      event EventHandler<System.EventArgs> FilterProgressEvent;

      #endregion
   }
}
