/*
 * Contract for one encoding job. Encode converts inputURL to outputURL in the given audio and
 * video formats between start and end positions, reporting through progress, completion and error
 * events. CancelAsync and IsBusy control the job.
 */
using System;
using TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common;

namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Interfaces
{

    internal delegate void EncodeProgressHandler(double Progress);

    internal delegate void EncodeErrorHandler(Exception e);

    internal interface ISimpleEncode
    {
        void Encode(string inputURL, string outputURL, AudioFormat audioOutput, VideoFormat videoOutput, ulong startPosition, ulong endPosition);

        void CancelAsync();

        bool IsBusy();

        event EncodeProgressHandler EncodeProgress;

        event EventHandler EncodeCompleted;

        event EncodeErrorHandler EncodeError;
    }
}
