using System.Runtime.InteropServices;

// The scanner controller's native types, as the plug-in declares them for its P/Invoke calls
// (PridenexGlobals). The controller library lays them out the same way; the plug-in allocates the
// memory and the controller constructs them in place.

public enum ScannerControllerError
{
	NoError = 0,
	NotConnected = 1,
	ConnectionFailed = 2,
	ConfigurationFailed = 3,
	CalibrationDataInvalid = 4,
	ScannerMovementException = 5,
	RepositionError = 6,
	PinTypeMismatch = 7,
	OperationStopped = 8,
	InvalidScanDefinition = 9,
	InitialisationTimeout = 10,
	InternalPluginError = 11
}

public enum ScanType
{
	Spiral = 0,
	Sections = 1,
	Curve = 2,
	ReferenceObject = 3
}

public enum PickPointType
{
	Centre = 0,
	Boundary = 1,
	CurvePoint = 2
}

public enum ControllerState
{
	Disconnected = 0,
	Connected = 1,
	MovingToStandby = 2,
	Standby = 3,
	Measuring = 4,
	Scanning = 5,
	Error = 6
}

[StructLayout(LayoutKind.Sequential)]
public struct IScannerController
{
	public int connected;
}

/// <summary>
/// The controller writes its state and its last error here whenever they change.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct IScannerControllerStateObserver
{
	public ControllerState state;

	public ScannerControllerError error;
}

[StructLayout(LayoutKind.Sequential)]
public struct CPickPoint
{
	public PickPointType type;

	public uint index;

	public uint count;

	public int measured;

	public double x;

	public double y;

	public double z;
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CScanDefinition
{
	public ScanType type;

	public uint count;

	public double first;

	public double second;

	public double third;

	public double fourth;

	public uint pickPointCount;

	public fixed double pickPoints[3 * 64];

	public fixed char pinType[32];
}
