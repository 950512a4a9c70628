/*
 * Declares two enums of package kinds. Neither sets explicit values, so each member's number is
 * its position counting from zero, and reordering or inserting members changes the numbers of all
 * later ones.
 */
namespace TalveVo
{
    /// <summary>
    /// predefined package types
    /// </summary>
    public enum PredefinedPackageType
    {
        /// <summary>
        /// PredefinedPackageType reaches the server as the nullable mpd argument of
        /// addBatchItemFull; USPSFlatRateEnvelope is 0 and USPSRegionalRateBoxB is 12.
        /// </summary>
        USPSFlatRateEnvelope,
        USPSFlatRateLegalEnvelope,
        USPSFlatRatePaddedEnvelope,
        USPSFlatRateGiftCardEnvelope,
        USPSFlatRateWindowEnvelope,
        USPSFlatRateCardboardEnvelope,
        USPSSmallFlatRateEnvelope,
        USPSSmallFlatRateBox,
        USPSMediumFlatRateBox,
        USPSLargeFlatRateBox,
        USPSLargeFlatRateBoardGameBox,
        USPSRegionalRateBoxA,
        USPSRegionalRateBoxB
    }

    /// <summary>
    /// package type enum value
    /// </summary>
    public enum PackageTypeEnum
    {
        Box,
        DVD,
        Envelope,
        Flat,
        FlatRateBox,
        FlatRateEnvelope,
        LargeEnvelope,
        Parcel,
        Roll,
        SmallFlatRateBox,
        ThickEnvelope
    }
}
