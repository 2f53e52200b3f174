using System;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 静止画キャプチャのコマンドの種類
    /// </summary>
    public enum CaptureCommandType
    {
        /// <summary>
        /// キャプチャ画像を表示する
        /// </summary>
        Capture,

        /// <summary>
        /// キャプチャ画像の上にタグ（文字）を表示する
        /// </summary>
        Tag,

        /// <summary>
        /// 表示の ON/OFF だけを持つコマンド（位置だけで判定する）
        /// </summary>
        Mask
    }

    /// <summary>
    /// タグの背景色
    /// </summary>
    public enum TagColorType
    {
        Yellow,
        Blue,
        YellowGreen
    }

    /// <summary>
    /// 静止画キャプチャのコマンド（かんたんキャプチャー）
    /// </summary>
    public interface ICaptureCommand
    {
        /// <summary>
        /// コマンドID
        /// </summary>
        int CommandId { get; }

        /// <summary>
        /// コマンドの種類
        /// </summary>
        CaptureCommandType Type { get; }

        /// <summary>
        /// 表示するキャプチャ画像のID
        /// </summary>
        int ReferenceCaptureId { get; }

        /// <summary>
        /// 表示開始位置（ミリ秒）
        /// </summary>
        long StartPosition { get; }

        /// <summary>
        /// 表示終了位置（ミリ秒）
        /// </summary>
        long EndPosition { get; }

        /// <summary>
        /// 表示する長さ（ミリ秒）
        /// </summary>
        long Duration { get; }
    }

    /// <summary>
    /// キャプチャ画像を表示するコマンド。次のキャプチャコマンドの開始（最後は音声の終わり）まで表示する
    /// </summary>
    public class CaptureCommand : ICaptureCommand, ICloneable
    {
        public CaptureCommand(int commandId, int referenceCaptureId)
        {
            CommandId = commandId;
            ReferenceCaptureId = referenceCaptureId;
        }

        public int CommandId { get; private set; }

        public virtual CaptureCommandType Type
        {
            get { return CaptureCommandType.Capture; }
        }

        public int ReferenceCaptureId { get; private set; }

        public long StartPosition { get; set; }

        public long EndPosition { get; set; }

        public long Duration
        {
            get { return EndPosition - StartPosition; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// タグコマンド。参照するキャプチャコマンドの表示区間の中に置く
    /// </summary>
    public class TagCommand : CaptureCommand
    {
        public TagCommand(int commandId, int referenceCaptureId, int referenceCommandId)
            : base(commandId, referenceCaptureId)
        {
            ReferenceCommandId = referenceCommandId;
        }

        public override CaptureCommandType Type
        {
            get { return CaptureCommandType.Tag; }
        }

        /// <summary>
        /// タグを置くキャプチャコマンドのID
        /// </summary>
        public int ReferenceCommandId { get; private set; }

        public TagColorType ColorType { get; set; }

        /// <summary>
        /// 背景色の名前（WPF の色名）
        /// </summary>
        public string Color
        {
            get { return ColorType.ToString(); }
        }

        public int FontSize { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// 横位置（画像の幅に対する %）
        /// </summary>
        public float X { get; set; }

        /// <summary>
        /// 縦位置（画像の高さに対する %）
        /// </summary>
        public float Y { get; set; }
    }
}
