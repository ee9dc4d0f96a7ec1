/*
 * Visualization info accessor with one slot each for a perspective and an orthogonal camera, a
 * settable component list and a read-only deletion flag.
 */
using System.Collections.Generic;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
	public interface IVisualizationInfoWrapper
	{
		bool IsDeleted { get; }
		string Guid { get; set; }
		IPerspectiveCameraWrapper PerspectiveCamera { get; set; }
		IOrthogonalCameraWrapper OrthogonalCamera { get; set; }
		List<IComponentWrapper> Components { get; set; }
	}
}
