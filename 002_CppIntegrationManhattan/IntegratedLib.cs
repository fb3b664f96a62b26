/*
 * Wraps one native PSSNAP object that lives in unmanaged memory and exposes its operations to
 * managed callers. The constructor allocates and constructs that object and stores its pointer in
 * PSSNAP_. Every public method then forwards to the matching static PSSNAP function, passing that
 * pointer first and returning the native result unchanged, so this class adds no checks of its
 * own. Because the MoveFirst, MoveNext and EOL methods take only the pointer, any iteration
 * position is held inside the native object and shared by every caller of this instance. Dispose
 * calls Dispose(true) and then suppresses finalization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SNAPLib
{
public partial class SNAPLib : IDisposable
{
	/// <summary>
	/// Allocates a raw 144-byte block with CppRuntime.@new, then runs PSSNAP.Construct on that
	/// block in place and keeps the pointer it returns.
	/// </summary>
	public unsafe SNAPLib()
	{
		// The allocation happens before the try so that the catch block can reach the pointer and
		// free it if construction fails.
		PSSNAP* pPSSNAP = (PSSNAP*)CppRuntime.@new(144u);
		try
		{
			// If the allocation returned null, Construct is skipped and PSSNAP_ is set to null.
			// Every wrapper method below would then pass that null pointer to the native code,
			// because none of them checks it.
			if (pPSSNAP != null)
			{
				this.PSSNAP_ = PSSNAP.Construct(pPSSNAP);
			}
			else
			{
				this.PSSNAP_ = null;
			}
		}
		catch
		{
			// If Construct throws, the raw block is released with delete before the exception is
			// rethrown, so a failed construction does not leak it. PSSNAP_ has not been assigned
			// at that point.
			CppRuntime.delete((void*)pPSSNAP);
			throw;
		}
	}
	/// <summary>
	/// All seven doubles are passed through in the order they are given, with no validation, for
	/// example that dblLeft is less than dblRight. Any failure comes back only as the native bool.
	/// </summary>
	public unsafe bool SetBoundary(double dblLeft, double dblRight, double dblBottom, double dblTop, double dblLow, double dblHigh, double dblVertexTolerance)
	{
		return PSSNAP.SetBoundary(this.PSSNAP_, dblLeft, dblRight, dblBottom, dblTop, dblLow, dblHigh, dblVertexTolerance);
	}
	public unsafe bool CreateIndex()
	{
		return PSSNAP.CreateIndex(this.PSSNAP_);
	}
	public unsafe bool Devide()
	{
		return PSSNAP.Devide(this.PSSNAP_);
	}
	public unsafe bool ReConnect(bool blnDelAccessPointFlg)
	{
		return PSSNAP.ReConnect(this.PSSNAP_, blnDelAccessPointFlg);
	}
	/// <summary>
	/// The MarshalAs(U1) attribute marks the flag as a one-byte bool. The fifth native argument is
	/// always false for this overload.
	/// </summary>
	public unsafe bool CalcShortestPath(int intDirection, double dblDistance, [MarshalAs(UnmanagedType.U1)] bool blUseAdditiveValue)
	{
		return PSSNAP.CalcShortestPath(this.PSSNAP_, intDirection, dblDistance, blUseAdditiveValue, false);
	}
	/// <summary>
	/// Same call as the three-argument overload, with both native flags fixed to false.
	/// </summary>
	public unsafe bool CalcShortestPath(int intDirection, double dblDistance)
	{
		return PSSNAP.CalcShortestPath(this.PSSNAP_, intDirection, dblDistance, false, false);
	}
	public unsafe bool Reset()
	{
		return PSSNAP.Reset(this.PSSNAP_);
	}
	public unsafe bool AddSegment(int lngID, bool blnDirection, double dblLogicalLength, double dblX1, double dblY1, double dblZ1, double dblX2, double dblY2, double dblZ2)
	{
		return PSSNAP.AddSegment(this.PSSNAP_, lngID, blnDirection, dblLogicalLength, dblX1, dblY1, dblZ1, dblX2, dblY2, dblZ2);
	}
	/// <summary>
	/// The segment position lives in the native object. Calling MoveFirstSegment resets it for
	/// every user of this instance, and MoveNextSegment and EOLSegment read that same shared state.
	/// </summary>
	public unsafe bool MoveFirstSegment()
	{
		return PSSNAP.MoveFirstSegment(this.PSSNAP_);
	}
	public unsafe bool MoveNextSegment()
	{
		return PSSNAP.MoveNextSegment(this.PSSNAP_);
	}
	public unsafe bool EOLSegment()
	{
		return PSSNAP.EOLSegment(this.PSSNAP_);
	}
	/// <summary>
	/// The three AddBasePoint overloads do not fill in default values here. Each one calls a native
	/// overload with the same number of trailing arguments, so the missing values are decided by
	/// the native side.
	/// </summary>
	public unsafe bool AddBasePoint(int lngID, double dblX, double dblY, double dblZ, double dblBuffer, double dblZValue, double dblAdditiveValue)
	{
		return PSSNAP.AddBasePoint(this.PSSNAP_, lngID, dblX, dblY, dblZ, dblBuffer, dblZValue, dblAdditiveValue);
	}
	public unsafe bool AddBasePoint(int lngID, double dblX, double dblY, double dblZ, double dblBuffer, double dblZValue)
	{
		return PSSNAP.AddBasePoint(this.PSSNAP_, lngID, dblX, dblY, dblZ, dblBuffer, dblZValue);
	}
	public unsafe bool AddBasePoint(int lngID, double dblX, double dblY, double dblZ, double dblBuffer)
	{
		return PSSNAP.AddBasePoint(this.PSSNAP_, lngID, dblX, dblY, dblZ, dblBuffer);
	}
	/// <summary>
	/// As with AddBasePoint, the five-argument form below calls its own native overload rather than
	/// supplying dblZValue or dblAdditiveValue itself.
	/// </summary>
	public unsafe bool AddNonBasePoint(int lngID, double dblX, double dblY, double dblZ, double dblBuffer, double dblZValue, double dblAdditiveValue)
	{
		return PSSNAP.AddNonBasePoint(this.PSSNAP_, lngID, dblX, dblY, dblZ, dblBuffer, dblZValue, dblAdditiveValue);
	}
	public unsafe bool AddNonBasePoint(int lngID, double dblX, double dblY, double dblZ, double dblBuffer)
	{
		return PSSNAP.AddNonBasePoint(this.PSSNAP_, lngID, dblX, dblY, dblZ, dblBuffer);
	}
	public unsafe bool MoveFirstNP()
	{
		return PSSNAP.MoveFirstNP(this.PSSNAP_);
	}
	public unsafe bool MoveNextNP()
	{
		return PSSNAP.MoveNextNP(this.PSSNAP_);
	}
	public unsafe bool EOLNP()
	{
		return PSSNAP.EOLNP(this.PSSNAP_);
	}
	public unsafe bool MoveFirstAP()
	{
		return PSSNAP.MoveFirstAP(this.PSSNAP_);
	}
	public unsafe bool MoveNextAP()
	{
		return PSSNAP.MoveNextAP(this.PSSNAP_);
	}
	public unsafe bool EOLAP()
	{
		return PSSNAP.EOLAP(this.PSSNAP_);
	}
	public unsafe bool MoveFirstNAP()
	{
		return PSSNAP.MoveFirstNAP(this.PSSNAP_);
	}
	public unsafe bool MoveNextNAP()
	{
		return PSSNAP.MoveNextNAP(this.PSSNAP_);
	}
	public unsafe bool EOLNAP()
	{
		return PSSNAP.EOLNAP(this.PSSNAP_);
	}
	public unsafe bool MoveFirstBP()
	{
		return PSSNAP.MoveFirstBP(this.PSSNAP_);
	}
	public unsafe bool MoveNextBP()
	{
		return PSSNAP.MoveNextBP(this.PSSNAP_);
	}
	public unsafe bool EOLBP()
	{
		return PSSNAP.EOLBP(this.PSSNAP_);
	}
	/// <summary>
	/// The count is forwarded unchecked, so zero or negative values reach the native function as
	/// they are.
	/// </summary>
	public unsafe bool GenerateRandomPoints(int lngRandomPointCount)
	{
		return PSSNAP.GenerateRandomPoints(this.PSSNAP_, lngRandomPointCount);
	}
	public unsafe bool MoveFirstRP()
	{
		return PSSNAP.MoveFirstRP(this.PSSNAP_);
	}
	public unsafe bool MoveNextRP()
	{
		return PSSNAP.MoveNextRP(this.PSSNAP_);
	}
	public unsafe bool EOLRP()
	{
		return PSSNAP.EOLRP(this.PSSNAP_);
	}
	/// <summary>
	/// The two int selectors are passed as raw numbers. Which values are valid is decided only by
	/// the native CalcKernelDensity.
	/// </summary>
	public unsafe bool CalcKernelDensity(int intCountinuousType, int intKernelType, double dblBandWidth, double dblCellWidth)
	{
		return PSSNAP.CalcKernelDensity(this.PSSNAP_, intCountinuousType, intKernelType, dblBandWidth, dblCellWidth);
	}
	public unsafe bool ExecuteNND(int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
	{
		return PSSNAP.ExecuteNND(this.PSSNAP_, intDirection, lngSimulationCount, dblInterval, dblUpperLower);
	}
	/// <summary>
	/// This parameterless form calls a separate native overload instead of forwarding default
	/// values for direction, count, interval and bound.
	/// </summary>
	public unsafe bool ExecuteNND()
	{
		return PSSNAP.ExecuteNND(this.PSSNAP_);
	}
	public unsafe bool MoveFirstNND()
	{
		return PSSNAP.MoveFirstNND(this.PSSNAP_);
	}
	public unsafe bool MoveNextNND()
	{
		return PSSNAP.MoveNextNND(this.PSSNAP_);
	}
	public unsafe bool EOLNND()
	{
		return PSSNAP.EOLNND(this.PSSNAP_);
	}
	public unsafe bool ExecuteCNND(int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
	{
		return PSSNAP.ExecuteCNND(this.PSSNAP_, intDirection, lngSimulationCount, dblInterval, dblUpperLower);
	}
	public unsafe bool ExecuteLocalCNND(int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
	{
		return PSSNAP.ExecuteLocalCNND(this.PSSNAP_, intDirection, lngSimulationCount, dblInterval, dblUpperLower);
	}
	public unsafe bool ExecuteVCNND(int intDirection)
	{
		return PSSNAP.ExecuteVCNND(this.PSSNAP_, intDirection);
	}
	/// <summary>
	/// Observed and expected values have separate native cursor calls. Each set has its own
	/// MoveFirst, MoveNext and EOL methods, all working on the same native object.
	/// </summary>
	public unsafe bool MoveFirstVCNNDObservedValue()
	{
		return PSSNAP.MoveFirstVCNNDObservedValue(this.PSSNAP_);
	}
	public unsafe bool MoveFirstVCNNDExpectedValue()
	{
		return PSSNAP.MoveFirstVCNNDExpectedValue(this.PSSNAP_);
	}
	public unsafe bool MoveNextVCNNDObservedValue()
	{
		return PSSNAP.MoveNextVCNNDObservedValue(this.PSSNAP_);
	}
	public unsafe bool MoveNextVCNNDExpectedValue()
	{
		return PSSNAP.MoveNextVCNNDExpectedValue(this.PSSNAP_);
	}
	public unsafe bool EOLVCNNDObservedValue()
	{
		return PSSNAP.EOLVCNNDObservedValue(this.PSSNAP_);
	}
	public unsafe bool EOLVCNNDExpectedValue()
	{
		return PSSNAP.EOLVCNNDExpectedValue(this.PSSNAP_);
	}
	public unsafe bool ExecuteKF(int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
	{
		return PSSNAP.ExecuteKF(this.PSSNAP_, intDirection, lngSimulationCount, dblInterval, dblUpperLower);
	}
	public unsafe bool ExecuteCKF(int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
	{
		return PSSNAP.ExecuteCKF(this.PSSNAP_, intDirection, lngSimulationCount, dblInterval, dblUpperLower);
	}
	public unsafe bool ExecuteVCKF(int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
	{
		return PSSNAP.ExecuteVCKF(this.PSSNAP_, intDirection, lngSimulationCount, dblInterval, dblUpperLower);
	}
	public unsafe bool CalcASpline(double dblBandWidth, double dblCellWidth)
	{
		return PSSNAP.CalcASpline(this.PSSNAP_, dblBandWidth, dblCellWidth);
	}
	public unsafe bool CalcISpline(double dblBandWidth, double dblCellWidth)
	{
		return PSSNAP.CalcISpline(this.PSSNAP_, dblBandWidth, dblCellWidth);
	}
	/// <summary>
	/// dblExponetial keeps its spelling because it is forwarded by position alone. Renaming it
	/// changes only callers that use named arguments.
	/// </summary>
	public unsafe bool CalcIDW(int lngSampleCount, double dblExponetial, double dblCellWidth)
	{
		return PSSNAP.CalcIDW(this.PSSNAP_, lngSampleCount, dblExponetial, dblCellWidth);
	}
	public unsafe bool CalcDelaunay(int intDirection)
	{
		return PSSNAP.CalcDelaunay(this.PSSNAP_, intDirection);
	}
	public unsafe bool MoveFirstDelaunay()
	{
		return PSSNAP.MoveFirstDelaunay(this.PSSNAP_);
	}
	public unsafe bool MoveNextDelaunay()
	{
		return PSSNAP.MoveNextDelaunay(this.PSSNAP_);
	}
	public unsafe bool EOLDelaunay()
	{
		return PSSNAP.EOLDelaunay(this.PSSNAP_);
	}
	public unsafe bool CalcCluster()
	{
		return PSSNAP.CalcCluster(this.PSSNAP_);
	}
	public unsafe bool MoveFirstCluster()
	{
		return PSSNAP.MoveFirstCluster(this.PSSNAP_);
	}
	public unsafe bool MoveNextCluster()
	{
		return PSSNAP.MoveNextCluster(this.PSSNAP_);
	}
	public unsafe bool EOLCluster()
	{
		return PSSNAP.EOLCluster(this.PSSNAP_);
	}
	public unsafe bool DetectPolygon()
	{
		return PSSNAP.DetectPolygon(this.PSSNAP_);
	}
	public unsafe bool MoveFirstPolygon()
	{
		return PSSNAP.MoveFirstPolygon(this.PSSNAP_);
	}
	public unsafe bool MoveNextPolygon()
	{
		return PSSNAP.MoveNextPolygon(this.PSSNAP_);
	}
	public unsafe bool EOLPolygon()
	{
		return PSSNAP.EOLPolygon(this.PSSNAP_);
	}
	public unsafe bool CheckNetwork()
	{
		return PSSNAP.CheckNetwork(this.PSSNAP_);
	}
	/// <summary>
	/// Returns the native int directly instead of a bool. Its meaning is defined by
	/// PSSNAP.CheckNetwork_GetResult.
	/// </summary>
	public unsafe int CheckNetwork_GetResult()
	{
		return PSSNAP.CheckNetwork_GetResult(this.PSSNAP_);
	}
	public unsafe int CheckNetwork_GetNetworkCount()
	{
		return PSSNAP.CheckNetwork_GetNetworkCount(this.PSSNAP_);
	}
	/// <summary>
	/// CheckNetwork_Abort, CheckNetwork_Continue and CheckNetwork_ClassifyNetwork each pass only
	/// the pointer. Any state they act on is whatever the native object kept from the earlier
	/// CheckNetwork call.
	/// </summary>
	public unsafe bool CheckNetwork_Abort()
	{
		return PSSNAP.CheckNetwork_Abort(this.PSSNAP_);
	}
	public unsafe bool CheckNetwork_Continue()
	{
		return PSSNAP.CheckNetwork_Continue(this.PSSNAP_);
	}
	public unsafe bool CheckNetwork_ClassifyNetwork()
	{
		return PSSNAP.CheckNetwork_ClassifyNetwork(this.PSSNAP_);
	}
	public unsafe bool InitNodeOutputFlg()
	{
		return PSSNAP.InitNodeOutputFlg(this.PSSNAP_);
	}
	/// <summary>
	/// This is one of the few wrappers that returns an int status code rather than a bool.
	/// </summary>
	public unsafe int DeleteLicenseKey()
	{
		return PSSNAP.DeleteLicenseKey(this.PSSNAP_);
	}
	public unsafe bool Test()
	{
		return PSSNAP.Test(this.PSSNAP_);
	}
	/// <summary>
	/// Named SetOutputLog here but forwards to PSSNAP.OutputLog. The flag is marshalled as one byte
	/// and there is no return value.
	/// </summary>
	public unsafe void SetOutputLog([MarshalAs(UnmanagedType.U1)] bool flg)
	{
		PSSNAP.OutputLog(this.PSSNAP_, flg);
	}
	/// <summary>
	/// Dispose(true) runs first. GC.SuppressFinalize then tells the runtime not to finalize this
	/// instance after an explicit Dispose.
	/// </summary>
	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
	/// <summary>
	/// Raw pointer to the native object this instance owns. It is null if the allocation failed. It
	/// is assigned only in the constructor and read by every forwarding method.
	/// </summary>
	private unsafe PSSNAP* PSSNAP_;
}
}
