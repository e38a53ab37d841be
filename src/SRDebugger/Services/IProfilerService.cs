/*
 * Each ProfilerFrame holds a frame time plus update, render and other times as doubles. The
 * service exposes the last and average times as floats, and frames in a circular buffer.
 */
using SRF;

namespace SRDebugger.Services
{
    public struct ProfilerFrame
    {
        public double FrameTime;
        public double OtherTime;
        public double RenderTime;
        public double UpdateTime;
    }

    /// <summary>
    /// Centralised collection of profiler data.
    /// </summary>
    public interface IProfilerService
    {
        float AverageFrameTime { get; }
        float LastFrameTime { get; }

        CircularBuffer<ProfilerFrame> FrameBuffer { get; }
    }
}
