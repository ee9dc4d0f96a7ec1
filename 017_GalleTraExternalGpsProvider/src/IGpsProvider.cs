/*
 * A disposable GPS source that reports whether it is receiving and gives its latest location.
 */
namespace GalleTraExternalGpsProvider
{
  using System;

	public interface IGpsProvider : IDisposable
	{
		bool IsActive { get; }
		LocationData LastLocationData { get; }
	}
}
