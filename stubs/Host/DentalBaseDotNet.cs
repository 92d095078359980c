// Stand-in for the host CAD program's geometry and 3D viewer (DentalBaseDotNet; a CAD system: not
// rebuilt). The viewer is a plain WinForms control that keeps its viewer objects; it renders nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DentalBaseDotNet
{
	public struct Vec3
	{
		public double X, Y, Z;

		public Vec3(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static Vec3 AxisY => new Vec3(0, 1, 0);

		public static Vec3 operator -(Vec3 v) => new Vec3(-v.X, -v.Y, -v.Z);

		public override string ToString() => $"({X:0.###}, {Y:0.###}, {Z:0.###})";
	}

	public class ABox3
	{
		public Vec3 Min, Max;

		public bool IsEmpty { get; private set; }

		public ABox3(Vec3 min, Vec3 max)
		{
			Min = min;
			Max = max;
		}

		public static ABox3 EmptyBox => new ABox3(default, default) { IsEmpty = true };

		public void ExtendBy(Vec3 p)
		{
			if (IsEmpty)
			{
				Min = Max = p;
				IsEmpty = false;
				return;
			}
			Min = new Vec3(Math.Min(Min.X, p.X), Math.Min(Min.Y, p.Y), Math.Min(Min.Z, p.Z));
			Max = new Vec3(Math.Max(Max.X, p.X), Math.Max(Max.Y, p.Y), Math.Max(Max.Z, p.Z));
		}

		public void ExtendBy(ABox3 box)
		{
			if (box == null || box.IsEmpty)
			{
				return;
			}
			ExtendBy(box.Min);
			ExtendBy(box.Max);
		}

		public override string ToString() => IsEmpty ? "empty" : $"{Min} - {Max}";
	}

	public enum MouseColliderState
	{
		Default,
		Off
	}

	public class ObjectPartInfo
	{
		public ViewerObject ViewerObject;

		public ObjectPartInfo(ViewerObject viewerObject)
		{
			ViewerObject = viewerObject;
		}
	}

	public delegate void ContextMenuStripContentHandler(ToolStripItemCollection items, ObjectPartInfo objPart);

	public class Viewer : Control
	{
		private readonly List<ViewerObject> m_objects = new List<ViewerObject>();

		public ABox3 ZoomBox { get; private set; }

		/// <summary>Asked for the items of the context menu over an object part.</summary>
		public event ContextMenuStripContentHandler GetContextMenuStripContent;

		public Viewer()
		{
			CreateHandle();
		}

		public List<ViewerObject> Objects
		{
			get
			{
				lock (m_objects)
				{
					return m_objects.ToList();
				}
			}
		}

		internal void AddObject(ViewerObject vo)
		{
			lock (m_objects)
			{
				if (!m_objects.Contains(vo))
				{
					m_objects.Add(vo);
				}
			}
		}

		public void RemoveObject(ViewerObject vo, bool bDelete)
		{
			lock (m_objects)
			{
				m_objects.Remove(vo);
			}
			if (bDelete)
			{
				vo.Dispose();
			}
		}

		public void ZoomToBox(ABox3 box) => ZoomBox = box;

		public void ZoomToFullScene()
		{
			ABox3 box = ABox3.EmptyBox;
			foreach (ViewerObject vo in Objects)
			{
				box.ExtendBy(vo.BoundingBox);
			}
			ZoomBox = box;
		}

		/// <summary>What a right click over the part shows: the items its handlers add.</summary>
		public ContextMenuStrip OpenContextMenu(ObjectPartInfo part)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			GetContextMenuStripContent?.Invoke(menu.Items, part);
			return menu;
		}
	}

	public class ViewerObject : IDisposable
	{
		private bool m_added;

		public ViewerObject(Viewer viewer)
		{
			Viewer = viewer;
		}

		public Viewer Viewer { get; }

		public string Name { get; set; }

		public List<Vec3> Vertices { get; } = new List<Vec3>();

		public bool Visible { get; set; }

		public Color ColorAmbient { get; set; }

		public Color ColorDiffuse { get; private set; }

		public double ColorShininess { get; set; }

		public double Opacity { get; set; } = 1.0;

		public MouseColliderState IsMouseCollider { get; set; }

		public bool IsDisposedViewerObject { get; private set; }

		public bool IsAddedToViewer
		{
			get => m_added;
			set
			{
				m_added = value;
				if (value)
				{
					Viewer.AddObject(this);
				}
				else
				{
					Viewer.RemoveObject(this, false);
				}
			}
		}

		public virtual ABox3 BoundingBox
		{
			get
			{
				ABox3 box = ABox3.EmptyBox;
				foreach (Vec3 v in Vertices)
				{
					box.ExtendBy(v);
				}
				return box;
			}
		}

		public void SetColorDiffuseAndSpecular(Color color) => ColorDiffuse = color;

		protected virtual void Dispose(bool disposing)
		{
			if (!IsDisposedViewerObject)
			{
				IsDisposedViewerObject = true;
				Viewer?.RemoveObject(this, false);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public class SphereObject : ViewerObject
	{
		public SphereObject(Viewer viewer, Vec3 center, double radius, bool collider)
			: base(viewer)
		{
			Center = center;
			Radius = radius;
		}

		public Vec3 Center { get; set; }

		public double Radius { get; set; }

		public override ABox3 BoundingBox => new ABox3(new Vec3(Center.X - Radius, Center.Y - Radius, Center.Z - Radius), new Vec3(Center.X + Radius, Center.Y + Radius, Center.Z + Radius));
	}

	public class SplineCurveDrawingInterface : ViewerObject
	{
		public SplineCurveDrawingInterface(Viewer viewer, bool closed, bool editable, int degree)
			: base(viewer)
		{
		}

		public double ControlPointRadius { get; set; }

		public double ControlPointRadiusNearMouse { get; set; }

		public Color ColorOfLine { get; set; }

		public Color ColorOfErrors { get; set; }
	}
}
