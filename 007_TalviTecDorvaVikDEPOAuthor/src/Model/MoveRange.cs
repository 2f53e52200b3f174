/*
 * Holds a horizontal span as a start X and an end X, set through the constructor or afterwards.
 * Both values are stored as given, and no order between them is enforced.
 */
namespace TalviTec.DorvaVik.DEPOAuthor.Model
{
    public class MoveRange
    {
        public MoveRange()
        { }

        public MoveRange(double startX, double endX)
        {
            StartX = startX;
            EndX = endX;
        }
        /// <summary>
        /// 開始位置
        /// </summary>
        public double StartX
        {
            get;
            set;
        }

        /// <summary>
        /// 終了位置
        /// </summary> 
        public double EndX
        {
            get;
            set;
        }
    }
}
