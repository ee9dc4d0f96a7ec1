/*
 * Describes a viewpoint as plain data: a perspective, orthogonal or drawing camera, a snapshot
 * image, clipping planes and the components with their color, selection and visibility. A
 * ViewPoint goes to the host through App_Interface's view, zoom and cache calls. Point3D and
 * Vector3D are mutable classes, so camera and clipping-plane constructors keep references to the
 * objects passed in, and changing one afterwards changes every holder.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BCF_Manager
{
    public class ViewPoint
    {
        /// <summary>
        /// The three camera fields start null; only the lists are created here.
        /// </summary>
        public CameraPerspective cameraPerspective;
        public CameraOrthogonal cameraOrthogonal;
        public CameraDrawing cameraDrawing;
        /// <summary>
        /// An Image from System.Drawing; null until assigned.
        /// </summary>
        public Image snapShot;
        public List<ClippingPlane> clippingPlanes = new List<ClippingPlane>();
        public List<Component> components = new List<Component>();
    }

    public class CameraPerspective
    {
        public CameraPerspective()
        {
        }

        public CameraPerspective(Point3D Location, Vector3D Direction, Vector3D UpVector, double FieldOfView)
        {
            // The field initializers below run before this body, so their default vectors are
            // created and then replaced.
            this.location = Location;
            this.direction = Direction;
            this.upVector = UpVector;
            this.fieldOfView = FieldOfView;
        }
        public Vector3D direction = new Vector3D();
        public Vector3D upVector = new Vector3D();
        public Point3D location = new Point3D();
        /// <summary>
        /// Left at 0 by the parameterless constructor.
        /// </summary>
        public double fieldOfView;
    }

    public class CameraOrthogonal
    {
        public CameraOrthogonal()
        {
        }

        public CameraOrthogonal(Point3D Location, Vector3D Direction, Vector3D UpVector, double ViewToWorldScale)
        {
            this.location = Location;
            this.direction = Direction;
            this.upVector = UpVector;
            this.viewToWorldScale = ViewToWorldScale;
        }
        public Vector3D direction = new Vector3D();
        public Vector3D upVector = new Vector3D();
        public Point3D location = new Point3D();
        public double viewToWorldScale;
    }

    /// <summary>
    /// Holds a 2D view by name and a rectangle given by its left-top and right-bottom corners.
    /// </summary>
    public class CameraDrawing
    {
        public string viewName = "";
        public string viewportClient = "";
        public uint viewType;

        public double viewLeftTop_X;
        public double viewLeftTop_Y;
        public double viewRightBottom_X;
        public double viewRightBottom_Y;
    }

    public class ClippingPlane
    {
        public ClippingPlane()
        {
        }

        public ClippingPlane(Point3D Location, Vector3D Direction)
        {
            this.location = Location;
            this.direction = Direction;
        }
        public Point3D location = new Point3D();
        public Vector3D direction = new Vector3D();
    }

    public class Point3D
    {
        public Point3D()
        {
            // Sets the same zeros the fields would hold anyway.
            this.x = 0.0d;
            this.y = 0.0d;
            this.z = 0.0d;
        }

        public Point3D(double X, double Y, double Z)
        {
            this.x = X;
            this.y = Y;
            this.z = Z;
        }
        public double x;
        public double y;
        public double z;
    }

    public class Vector3D
    {
        public Vector3D()
        {
            this.x = 0.0d;
            this.y = 0.0d;
            this.z = 0.0d;
        }

        public Vector3D(double X, double Y, double Z)
        {
            this.x = X;
            this.y = Y;
            this.z = Z;
        }
        public double x;
        public double y;
        public double z;
    }

    public class Component
    {
        public Component()
        {
            // Starts with empty guid and color, not selected but visible.
            this.ifcGuid = "";
            this.color = "";
            this.selected = false;
            this.visible = true;
        }

        public Component(string IfcGuid, string Color, bool Selected, bool Visible)
        {
            this.ifcGuid = IfcGuid;
            this.color = Color;
            this.selected = Selected;
            this.visible = Visible;
        }
        public string ifcGuid;
        public string color;
        public bool selected;
        /// <summary>
        /// The initializer is overwritten by both constructors, so visibility always comes from
        /// them.
        /// </summary>
        public bool visible = true;
    }
}
