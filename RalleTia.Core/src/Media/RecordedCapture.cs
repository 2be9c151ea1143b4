using RalleTia.Core.Protocol;

namespace RalleTia.Core.Media;

/// <summary>
/// A recorded capture time as the camera saved it: the wall clock as written in its own
/// zone, the instant in UTC derived from it, and the UTC offset when the camera could say
/// what it was. The offset is often missing, so it is kept apart from the wall clock.
/// </summary>
public readonly record struct RecordedCapture(CaptureClock Clock, DateTime InstantUtc, int? UtcOffsetSeconds);
