using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml;
using DentalBaseDotNet;

/// <summary>
/// The module's members that the plug-in calls, with the scanner controller's entry points
/// (its native library, libScannerController).
/// </summary>
internal static class PridenexGlobals
{
  /// <summary>
  /// Index in the scanner's scan list of the scan the running job made last.
  /// </summary>
  internal static int CurrentScanIndex;

  internal static unsafe int ShowPickPointMessage(
    DentalScannerPRIDENEX.pridenexScanDefinition* self,
    string textToShowForPickPoint,
    string iconToShowForPickPoint,
    List<string> buttons)
  {
    // The icon string goes first, so the caller's buttons appear one position later in the list
    // passed to the message box. The caller's list is not modified.
    List<string> allButtons = new List<string>();
    allButtons.Add(iconToShowForPickPoint);
    allButtons.AddRange(buttons);
    return DentalConfig.MultiMessageBoxMoveable.Show(textToShowForPickPoint, allButtons);
  }

  internal static DataTemplate CreateStylusTemplate()
  {
    // Two rows: an image of at most 215×215 and a centred caption beneath it. Items must expose
    // Image and Text properties for the bindings.
    string rowDefinition = "<RowDefinition/>";
    string xaml = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" >\n"
      + "<Grid Width=\"225\">"
      + "<Grid.RowDefinitions>"
      + rowDefinition
      + rowDefinition
      + "</Grid.RowDefinitions>"
      + "<Image Source=\"{Binding Path=Image}\" Width=\"215\" Height=\"215\" Stretch=\"Uniform\"/>"
      + "<TextBlock HorizontalAlignment=\"Center\" Grid.Row=\"1\" Text=\"{Binding Path=Text}\"/>"
      + "</Grid>"
      + "</DataTemplate>";
    // The XAML is parsed at run time, so typos in the markup fail only when this method is called.
    return (DataTemplate) XamlReader.Load(XmlReader.Create(new StringReader(xaml)));
  }

  internal static ItemsPanelTemplate CreatePanelTemplate()
  {
    // The guiHelper prefix resolves to the DentalConfig assembly. If that assembly cannot be
    // loaded, XamlReader.Load throws.
    string xaml = "<ItemsPanelTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:guiHelper=\"clr-namespace:DentalGUIHelper;assembly=DentalConfig\">\n"
      + "<guiHelper:FixColumnWrapPanel Columns=\"2\"/>"
      + "</ItemsPanelTemplate>";
    return (ItemsPanelTemplate) XamlReader.Load(XmlReader.Create(new StringReader(xaml)));
  }

  internal static SplineCurveDrawingInterface CreateSplineCurve(Viewer viewer, System.Drawing.Color color)
  {
    // The curve is not closed, and its constructor is given degree 3. It is created hidden and not
    // added to the viewer, so the caller must add it and make it visible.
    SplineCurveDrawingInterface drawingInterface = new SplineCurveDrawingInterface(viewer, false, false, 3);
    drawingInterface.ControlPointRadius = 0.4f;
    drawingInterface.ControlPointRadiusNearMouse = 0.4f;
    drawingInterface.ColorOfLine = color;
    // Errors are drawn in the same colour as the line, so they cannot be told apart by colour.
    drawingInterface.ColorOfErrors = color;
    drawingInterface.ColorAmbient = color;
    drawingInterface.SetColorDiffuseAndSpecular(color);
    drawingInterface.ColorShininess = 1.0;
    drawingInterface.IsAddedToViewer = false;
    drawingInterface.Visible = false;
    return drawingInterface;
  }

  internal static SphereObject CreateRedSphere(Viewer viewer, double sphereRadius, Vec3 center)
  {
    // Unlike the curve, the sphere is added to the viewer and made visible right away. Its
    // mouse-collider state is left at the enum's default value.
    SphereObject sphereObject = new SphereObject(viewer, center, sphereRadius, false);
    sphereObject.ColorAmbient = System.Drawing.Color.Red;
    sphereObject.SetColorDiffuseAndSpecular(System.Drawing.Color.Red);
    sphereObject.ColorShininess = 1.0;
    sphereObject.Opacity = 1.0;
    sphereObject.IsMouseCollider = default(MouseColliderState);
    sphereObject.IsAddedToViewer = true;
    sphereObject.Visible = true;
    return sphereObject;
  }

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe IScannerController* CreateScannerController();

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void ShutdownNative();

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe ScannerControllerError ConnectScanner(char* name);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError ConfigureScanner(char* path);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DestroyStateObserver(IScannerControllerStateObserver* observer);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe IScannerControllerStateObserver* ConstructStateObserver(IScannerControllerStateObserver* observer);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe CScanDefinition* ConstructScanDefinition(CScanDefinition* definition);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyScanDefinition(CScanDefinition* definition);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe ScannerControllerError SetScanType(CScanDefinition* definition, ScanType type);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe ScannerControllerError SetCount(CScanDefinition* definition, uint count);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe ScannerControllerError SetFirstValue(CScanDefinition* definition, double value);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError SetSecondValue(CScanDefinition* definition, double value);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe ScannerControllerError SetFourthValue(CScanDefinition* definition, double value);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError AddPickPoint(CScanDefinition* definition, CPickPoint* pickPoint);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe CPickPoint* ConstructPickPoint(CPickPoint* pickPoint, PickPointType type, uint first, uint second);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyPickPoint(CPickPoint* pickPoint);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError GetPickPointPosition(CPickPoint* pickPoint, double* x, double* y, double* z);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void SetPickPointPosition(CPickPoint* pickPoint, double x, double y, double z);

  // What the plug-in asks of the controller beyond the declarations above: the state observer,
  // the stylus, measuring, scanning, reading the points back and stopping.
  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError SetStateObserver(IScannerControllerStateObserver* observer);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError GetStylusPosition(double* x, double* y, double* z);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError MeasurePickPoint(CPickPoint* pickPoint);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError SetPinType(CScanDefinition* definition, char* pinType);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError ExecuteScan(CScanDefinition* definition);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe uint GetScanPoints(double* xyz, uint maxPoints);

  [DllImport("ScannerController", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void StopScanner();
}
