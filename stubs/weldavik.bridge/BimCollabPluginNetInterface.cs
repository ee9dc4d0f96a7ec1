// Stand-in for the CAD host's bridge API: what the BIMcollab panel asks of the host's model view.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using BCF_Manager;

namespace weldavik.bridge.csharp
{
	/// <summary>
	/// The host's model and view are not here: the model is a table of component IFC guids with
	/// their IFC types, the view is one 3D camera or one 2D drawing area with a selection, and a
	/// snapshot is a picture of the camera's values.
	/// </summary>
	public class BimCollabPluginNetInterface
	{
		public Dictionary<string, string> IfcTypes { get; } = new Dictionary<string, string>();
		public List<string> Selection { get; } = new List<string>();
		public bool Is2d { get; set; }
		public CameraPerspective Camera { get; set; } = new CameraPerspective(new Point3D(10, -20, 15), new Vector3D(-0.4, 0.8, -0.45), new Vector3D(0, 0, 1), 60);
		public CameraDrawing Drawing { get; set; } = new CameraDrawing { viewRightBottom_X = 100, viewRightBottom_Y = -70 };

		/// <summary>
		/// True once the panel has told the host that it closed.
		/// </summary>
		public bool Closed { get; private set; }

		public void close()
		{
			Closed = true;
		}

		public ViewPoint create3dViewPoint(bool withSelection)
		{
			return new ViewPoint
			{
				cameraPerspective = new CameraPerspective(Camera.location, Camera.direction, Camera.upVector, Camera.fieldOfView),
				components = withSelection ? Components() : new List<Component>(),
			};
		}

		public ViewPoint create2dViewPoint(bool withSelection)
		{
			return new ViewPoint
			{
				cameraDrawing = new CameraDrawing
				{
					viewLeftTop_X = Drawing.viewLeftTop_X,
					viewLeftTop_Y = Drawing.viewLeftTop_Y,
					viewRightBottom_X = Drawing.viewRightBottom_X,
					viewRightBottom_Y = Drawing.viewRightBottom_Y,
				},
				components = withSelection ? Components() : new List<Component>(),
			};
		}

		/// <summary>
		/// Empty for a component the model does not hold.
		/// </summary>
		public string getIfcTypeForComponent(string ifcGuid)
		{
			return IfcTypes.TryGetValue(ifcGuid, out string type) ? type : string.Empty;
		}

		public bool is2dActive()
		{
			return Is2d;
		}

		public void selectComponent(string ifcGuid)
		{
			Selection.Clear();
			Selection.Add(ifcGuid);
		}

		public void zoomTo2dViewPoint(ViewPoint viewPoint)
		{
			Drawing = viewPoint.cameraDrawing;
			Is2d = true;
		}

		/// <summary>
		/// Takes the viewpoint's camera and selects its selected components.
		/// </summary>
		public void zoomTo3dViewPoint(ViewPoint viewPoint)
		{
			Camera = viewPoint.cameraPerspective;
			Is2d = false;
			Selection.Clear();
			Selection.AddRange(viewPoint.components.Where(c => c.selected).Select(c => c.ifcGuid));
		}

		/// <summary>
		/// Writes the view as a PNG: the camera's position and direction and the selection.
		/// </summary>
		public void takeSnapshot(string pngPath)
		{
			using (var bitmap = new Bitmap(400, 300))
			using (var graphics = Graphics.FromImage(bitmap))
			using (var font = new Font(FontFamily.GenericSansSerif, 11))
			{
				graphics.Clear(Color.LightSteelBlue);
				string text = Is2d
					? $"2D {Drawing.viewLeftTop_X} {Drawing.viewLeftTop_Y} - {Drawing.viewRightBottom_X} {Drawing.viewRightBottom_Y}"
					: $"3D at {Camera.location.x} {Camera.location.y} {Camera.location.z}\nlooking {Camera.direction.x} {Camera.direction.y} {Camera.direction.z}";
				graphics.DrawString(text + "\nselected: " + string.Join(", ", Selection), font, Brushes.Black, 10, 10);
				bitmap.Save(pngPath, ImageFormat.Png);
			}
		}

		private List<Component> Components()
		{
			return Selection.Select(guid => new Component(guid, string.Empty, true, true)).ToList();
		}
	}
}
