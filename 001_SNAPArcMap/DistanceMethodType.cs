/*
 * Integer-backed codes that choose the distance method for an analysis over one point layer or
 * over two.
 */
namespace SNAP_ArcMap
{
    enum DistanceMethodTypeForOneLyr : int
    {
        NND = 0,
        KFunction = 1,
    }

    enum DistanceMethodTypeForTwoLyr : int
    {
        CNND = 0,
        CrossKFunction = 1,
        VCrossKFunction = 2,
        LocalCNND = 3,
        LocalCrossKFunction = 4,
    }
}
