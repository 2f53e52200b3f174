/*
 * Carries the elapsed recording time in milliseconds that RecordControl sends with each
 * RecordTimeChanged event.
 */
namespace TalviTec.DorvaVik.LiveRecorder.Model
{
    public class RecordTimeEventArgs : System.EventArgs
    {
        private readonly long _recordTime;

        public RecordTimeEventArgs(long recordTime)
        {
            _recordTime = recordTime;
        }

        public long RecordTime
        {
            get { return _recordTime; }
        }
    }
}
