/*
 * Lists the server endpoint paths the credit client calls, as relative paths grouped by service
 * prefix. The groups cover login and account, invitation, mission, withdrawal, stored data,
 * activity prizes and accounts, a health check, a mock callback and device-id reporting. The class
 * holds only constants, so any host or base URL is joined on elsewhere.
 */
namespace Ixberex
{
    public class CreditHttpApiPath
    {
        public const string REGISTER_GUEST = "/app_login/api/v1/register";
        public const string REGISTER_GUEST_SNS = "/app_login/api/v1/register_by_sns";
        public const string GET_USER_INFO = "/app_login/api/v1/user_info";

        /// <summary>
        /// Bind and bind-check share the app_login prefix with registration and user info.
        /// </summary>
        public const string BIND_SNS = "/app_login/api/v1/bind";
        public const string BIND_SNS_CHECK = "/app_login/api/v1/bind_check";

        public const string USER_RANKING = "/app_login/api/v1/user_ranking";

        public const string BIND_INVITE = "/invitation/api/v1/bind_invitation_code";
        public const string GET_INVITE_RECORDS = "/invitation/api/v1/get_invitation_records";

        /// <summary>
        /// All five mission paths share /mission/api/v1/, so renaming that service prefix means
        /// changing each of them.
        /// </summary>
        public const string GET_MISSION_INFO = "/mission/api/v1/get_info";
        public const string MISSION_SUBMIT = "/mission/api/v1/submit";
        public const string MISSION_SUBMIT_MULTIPLY = "/mission/api/v1/multiply";
        public const string MISSION_QUERY = "/mission/api/v1/query";
        public const string MISSION_COUNT = "/mission/api/v1/count";

        public const string GET_WITHDRAW_INFO = "/withdraw/api/v1/get_info";
        public const string REQUEST_WITHDRAW = "/withdraw/api/v1/request_withdraw";
        public const string REQUEST_EXCHANGE = "/withdraw/api/v1/request_exchange";
        public const string REQUEST_WX_WITHDRAW = "/withdraw/api/v1/request_wxpay_withdraw";

        /// <summary>
        /// Store and retrieve sit under app_login rather than under a service of their own.
        /// </summary>
        public const string STORE_DATA = "/app_login/api/v1/store_data";
        public const string RETRIEVE_DATA = "/app_login/api/v1/retrieve_data";

        public const string GET_PRIZE_STATUS = "/activity/api/v1/get_prize_status";
        public const string GET_PRIZES_STATUS = "/activity/api/v1/get_prizes_status";
        public const string REPORT_COLLECT_PRIZE = "/activity/api/v1/report_collect_prize";
        public const string REPORT_CLAIM_PRIZE = "/activity/api/v1/report_claim_prize";

        /// <summary>
        /// The activity service is split into two groups: prize status and reporting above, and
        /// config, accounts, cash and withdrawals here. REQUEST_ACTIVITY_WITHDRAW differs from
        /// REQUEST_WITHDRAW only by its prefix.
        /// </summary>
        public const string GET_ACTIVITY_CONF = "/activity/api/v1/get_activity_config";
        public const string GET_ACTIVITY_USER_ACCOUNT = "/activity/api/v1/get_user_account";
        public const string GET_ACTIVITY_USER_RECORDS = "/activity/api/v1/get_user_records";
        public const string DRAW_ACITIVITY_CASH = "/activity/api/v1/draw_activity_cash";
        public const string REQUEST_ACTIVITY_WITHDRAW = "/activity/api/v1/request_withdraw";
        public const string GET_ACTIVITY_WITHDRAW_RECORDS = "/activity/api/v1/get_withdraw_records";

        public const string HEALTH_CHECK = "/common/api/v1/health_check";

        /// <summary>
        /// The {{dealer_id}} segment is literal text in the constant, a template slot kept exactly
        /// as written rather than a resolved value.
        /// </summary>
        public const string MOCK_ACCOUNT = "/mock/yzh/api/v1/callback/{{dealer_id}}";

        public const string SHUMEI_REPORT_DEVICE_ID = "/shumei/api/v1/report_device_id";
    }
}
