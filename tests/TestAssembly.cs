using Xunit;

// The tests share the user's settings file and start ffmpeg and the converter; one at a time
// keeps their timings and settings from crossing.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
