/*
 * Names integer codes for international mail services, with service_intl_unknown as zero.
 */
namespace TalveVo
{
    /// <summary>
    /// Members are declared out of numeric order; the values run from 0 to 21 with 3 and 20 unused,
    /// so a cast from either of those numbers gives no named service.
    /// </summary>
    internal enum InternationalService
    {
        service_intl_express_mail = 1,
        service_intl_first_class_flat = 14,
        service_intl_first_class_letter = 13,
        service_intl_first_class_parcel = 15,
        service_intl_geg = 4,
        service_intl_postcard = 21,
        service_intl_gxg_document = 5,
        service_intl_gxg_envelope = 12,
        service_intl_gxg_non_document_non_rectangular = 7,
        service_intl_gxg_non_document_rectangular = 6,
        /// <summary>
        /// Zero is the default for an unassigned field of this type, so an unset value reads as
        /// service_intl_unknown.
        /// </summary>
        service_intl_unknown = 0,
        service_intl_express_flat_rate_box = 19,
        service_intl_express_flat_rate_envelope = 10,
        service_intl_priority_large_flat_rate_box = 11,
        service_intl_priority_legal_flat_rate_envelope = 17,
        service_intl_priority_mail = 2,
        service_intl_priority_flat_rate_box = 9,
        service_intl_priority_flat_rate_envelope = 8,
        service_intl_priority_small_flat_rate_box = 16,
        service_intl_express_legal_flat_rate_envelope = 18,
    }
}
