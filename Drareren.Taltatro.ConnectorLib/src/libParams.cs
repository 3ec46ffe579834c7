/*
 * Declares the enumerations shared by the connector: a two-value data type list, the error codes
 * carried by OP_RESULT_BASE and TAsyncWebResult, and the delivery status codes carried by
 * SmsStatusInfo. Every member has an explicit value, which fixes the numeric mapping independently
 * of member order. Casting an integer that is not listed does not fail; it produces an unnamed
 * enum value, and Enum.IsDefined returns false for it.
 */
namespace Drareren.Taltatro.ConnectorLib
{
    public enum TDATA_TYPES
    {
        /// <summary>
        /// STRING is 0, so a field of this type that is never assigned reads as STRING.
        /// </summary>
        STRING  = 0,
        INTEGER = 1
    }


    public enum SMS_SERVICE_ERROR_CODES
    {
        /// <summary>
        /// Zero is the default of this enum, so any result object whose ErrorCode is never set
        /// reports NO_ERROR.
        /// </summary>
        NO_ERROR                            = 0,
        /// <summary>
        /// Codes 1 to 44 form one unbroken run with no gaps.
        /// </summary>
        EMPTY_SENDERID                      = 1,
        INVALID_SENDERID                    = 2,
        UNAUTHORIZED_NUM_SENDER_ID          = 3,
        ALPHA_SENDERID_TOO_LONG             = 4,
        NUM_SENDERID_TOO_LONG               = 5,
        INTERR_NO_SMS_TYPE_PROV             = 6,
        INTERR_NO_SMS_TEXT                  = 7,
        INTERNAL_ERROR                      = 8,
        ILLEGAL_SENDERID                    = 9,
        SMS_TEXT_EMPTY                      = 10,
        SMS_TEXT_LEN_TOO_LONG               = 11,
        NO_DESTINATION_NUMBERS_PROVIDED     = 12,
        INVALID_DESTINATION_NUMBER          = 13,
        INVALID_GREEK_DEST_NUM              = 14,
        INVALID_CYPR_DEST_NUM               = 15,
        INVALID_ITALIAN_DEST_NUM            = 16, 
        NOTFOUND_BUFFERED_BATCH_HEAD        = 17,
        INSUFFICIENT_USER_BALANCE           = 18,
        INTERR_COULDNT_FOUND_BUFFBATCH      = 19,
        INVALID_BATCHID_GIVEN               = 20,
        ERROR_CREATING_SMSLOGFILE           = 21,
        ERROR_WHEN_TRYING_TO_BLACKLIST      = 22,
        ERROR_ON_GETTING_CONTACTS           = 23,
        ERROR_NO_CONTACT_TO_DELETE          = 24,
        RECORD_ALREADY_EXISTS               = 25,
        RECORD_DOES_NOT_EXISTS              = 26,
        RECORD_CHANGE_FROM_DIFF_SESSION     = 27,
        PBOOK_CONTACT_CELL_EMPTY            = 28,
        PBOOK_CONTACT_NAME_EMPTY            = 29,
        PBOOK_INVLD_CELL                    = 30,
        PBOOKGRP_NO_GROUP_PRVD_TO_DEL       = 31,
        ACCSETT_EMPTY_SETTINGS              = 32,
        INVALID_IMPORT_FILE                 = 33,
        INSUFFICIENT_INVLD_PARAMETER_DATA   = 34,
        ERROR_IMPORTING_CONTACTS            = 35,
        INS_UPD_DUPLICATE_CELL_FOUND        = 36,
        NOT_ENOUGH_CREDITS_FOR_HLR_QUERY    = 37,
        ERROR_WHEN_TRYING_SUBMIT_USERHLR    = 38,
        API_TOKEN_NOT_PROVIDED              = 39,
        API_TOKEN_MISMATCH                  = 40,
        INVALID_SCHEDULED_SENDOUT_DATE      = 41,
        SMSIDS_PARAMETER_INVALID            = 42,
        NO_SUBMITTED_SMS_FOUND              = 43,
        INVALID_API_TOKEN                   = 44,

        /* HTTP API LIB Errors */

        ERROR_HTTP_RESPONSE                 = 1001,
        /// <summary>
        /// This block runs from 1001 to 1004, well clear of the service codes. A range check such
        /// as value &gt;= 1001 &amp;&amp; value &lt; 2000 therefore separates these codes from
        /// those above and below.
        /// </summary>
        ERROR_DESERIALIZING_JSON            = 1002,
        ERROR_MAKING_WEB_REQUEST            = 1003,
        ERROR_EMPTY_WEB_RESPONSE            = 1004,

        /* Internal errors */
        ERROR_LIBRARY_INIT_NOK              = 4001,
        /// <summary>
        /// The internal block runs from 4001 to 4004 and does not overlap the 1000 block.
        /// </summary>
        ERROR_DEST_MSG_COUNT_MISMATCH       = 4002,
        ERROR_DEST_MSG_NULL                 = 4003,
        ERROR_DEST_MSG_COUNT_ZERO           =4004

    }

    public enum DLR_CODES
    {
        /// <summary>
        /// The default value of this type is 0 (EXT_DLR_NO_ERROR), not -1. An SmsStatusInfo whose
        /// status_code is never assigned therefore reads EXT_DLR_NO_ERROR rather than
        /// EXT_DLR_UNDEFINED.
        /// </summary>
        EXT_DLR_UNDEFINED                   = -1,
        EXT_DLR_NO_ERROR                    = 0,
        EXT_DLR_ABSENT_SUBSCR               = 1,
        EXT_DLR_HNDSET_FULL_MEM             = 2,
        EXT_DLR_EQ_PROTOCOL_ERROR           = 3,
        EXT_DLR_NO_SMS_ABILITY              = 4,
        EXT_DLR_UNKNOWN_SUBSCR              = 5,
        EXT_DLR_ILLEGAL_SUBSCR              = 6,
        /// <summary>
        /// No member has the value 7, 10 or 13. Casting those numbers gives unnamed values that
        /// print as digits.
        /// </summary>
        EXT_DLR_IMEI_ILLEGAL                = 8,
        EXT_DLR_CALL_BARRED                 = 9,
        EXT_DLR_BUSY_SUBSCR                 = 11,
        EXT_DLR_SYSTEM_FAILURE              = 12,
        EXT_DLR_UNEXPECTE_DT_VAL            = 14,
        EXT_DLR_UNIDENTIFIED_SUBSCR         = 15,
        EXT_DLR_ABS_SUBSCR_1                = 16,
        EXT_DLR_ABS_SUBSCR_2                = 17,
        EXT_DLR_ABS_SUBSCR_ROAM_RESTR       = 18,
        /// <summary>
        /// From here the values jump to the 50s, with gaps at 51, 53, 57 and 58.
        /// </summary>
        EXT_DLR_WINDOW_EXCIDED              = 50, 
        EXT_DLR_EXPIRED                     = 52,  
        EXT_DLR_INVALID_DEST                = 54,
        EXT_DLR_NO_ROUTE_FOR_SMS            = 55,
        EXT_DLR_BUFFERED                    = 56,  
        EXT_DLR_ABS_SUBSCR_3                = 59,
        EXT_DLR_PORTABILITY_ERR             = 60,
        /// <summary>
        /// The next named values after 255 start in the 700s.
        /// </summary>
        EXT_DLR_UNKNOWN_ERR1                = 255,
        EXT_DLR_SENT_NO_DLR_RECEIVED        = 713, 
        EXT_DLR_FLOOD_PROTECT               = 716,
        EXT_DLR_INVALID_DEST_ADRR           = 718,
        EXT_DLR_PERM_OPER_ERR               = 920,
        EXT_DLR_OPER_NET_FAIL               = 925,
        EXT_DLR_PHONE_RELATE_ERR            = 926,
        EXT_DLR_PERM_PHONE__REL_ERR         = 927,
        EXT_DLR_ANTI_SPAM                   = 928,
        /// <summary>
        /// The values between 1027 and 3001 are sparse; only 1205 and 2256 are named in that
        /// stretch.
        /// </summary>
        EXT_DLR_NO_ROUTE_FOR_SMS_2          = 1027,
        EXT_DLR_UNKNOWN_OPER                = 1205,
        EXT_DLR_REJECT_BY_SMSC              = 2256,
        /// <summary>
        /// Codes 3001 to 3030 are contiguous, so a single range test covers the whole run.
        /// </summary>
        EXT_DLR_SERV_CNTR_CONG              = 3001,
        EXT_DLR_TELSRVCE_NOT_PROV           = 3002,
        EXT_DLR_ILLEGAL_EQUIPMENT           = 3003,
        EXT_DLR_DATA_MISSING                = 3004,
        EXT_DLR_RESRC_LIMITATION            = 3005,
        EXT_DLR_ILLEGAL_ERR_CODE            = 3006,
        EXT_DLR_NETWORK_TIMEOUT             = 3007,
        EXT_DLR_OPER_BARRED_DEST_OPERTR     = 3008,
        EXT_DLR_DELIVERY_FAILED             = 3009,
        EXT_DLR_HLR_FAILURE                 = 3010,
        EXT_DLR_VLR_FAILURE                 = 3011,
        EXT_DLR_CTRL_MSC_FAILURE            = 3012,
        EXT_DLR_VISITED_MSC_FAILURE         = 3013,
        EXT_DLR_MSG_STORE_BUSY              = 3014,
        EXT_DLR_SME_INTERFACE_BUSY          = 3015,
        EXT_DLR_CLSD_USR_GRP_REJECT         = 3016,
        EXT_DLR_DEFERRED_DELIVERY           = 3017,
        EXT_DLR_REJECTED_DUE_BLCK_ISSUE     = 3018,
        EXT_DLR_ERROR_IN_SMSC               = 3019, 
        EXT_DLR_REJ_OPER_DUE_VAL_PER_EXPR   = 3020,
        EXT_DLR_RETRIED_TO_DELIVER          = 3021,
        EXT_DLR_NO_DLR_FROM_OPERATOR        = 3022,
        EXT_DLR_ADULT_PARENT_LOCK           = 3023,
        EXT_DLR_PORT_COMB_FAILURE           = 3024,
        EXT_DLR_AORT_FROM_HLR               = 3025,
        EXT_DLR_SRC_ADDR_BLACKLST_UNSUPP    = 3026,
        EXT_DLR_OPERATION_BARRED            = 3027,
        EXT_DLR_REJ_DUE_TO_DUPLICATE        = 3028,
        EXT_DLR_INFO_NOT_AVAILABLE          = 3029,
        EXT_DLR_Msg_WAIT_LIST_FULL          = 3030,
        /// <summary>
        /// These two values sit just below 65535, well apart from the 3000 run.
        /// </summary>
        EXT_DLR_OTHER_ERROR                 = 65500,
        EXT_DLR_TEM_SYS_ERROR               = 65501,
        /// <summary>
        /// The BSC_STATUS block runs unbroken from 100001 to 100010. It lies above every EXT_DLR
        /// value, so value &gt;= 100001 tells the two families apart. All of these values fit the
        /// default int underlying type.
        /// </summary>
        BSC_STATUS_SENT        = 100001,
        BSC_STATUS_QUEUED_SMSC = 100002,
        BSC_STATUS_UNDELIVRD   = 100003,
        BSC_STATUS_NONDLVRD_SMSC  = 100004,
        BSC_STATUS_ERROR       = 100005,
        BSC_STATUS_AWAIT_HLR     = 100006,
        BSC_STATUS_QUEUED      = 100007,
        BSC_STATUS_TMP_UNAVLBL = 100008,
        BSC_STATUS_HLR_SENT    = 100009,
        BSC_STATUS_HLR_COMPLETED    = 100010,
        /// <summary>
        /// Delivered stands alone at 200000, outside the 100001 to 100010 run, so a range test on
        /// that run does not include it.
        /// </summary>
        BSC_STATUS_DELIVERED   = 200000
    }

}
