/*
 * Gathers the constants the credit code shares: storage and config key names, mission ids and
 * mission types, credit kinds, reward and damping tables, prize-info field keys, and the Chinese
 * result messages shown to users. Every member is const or static readonly, so the class only
 * serves as a lookup. Of the tables, CREDIT_BREAK_EGG_REWARD is read by
 * CreditDrawMgr.GetBreakReward, which indexes it by the current coin damping level.
 */
namespace Ixberex
{
    public class CreditDefine
    {
        public const string USERID_TEMP_SAVE_KEY = "userid_temp_save_key";
        public const string WXID_TEMP_SAVE_KEY = "wxid_temp_save_key";
        public const string SIGN_DAY_KEY = "Creditest_StartDate";
        public const string EVT_SHARE = "Credit_Share";

        /// <summary>
        /// Each of these configuration keys has the same text as its constant name.
        /// </summary>
        public const string GAS_DURATION = "GAS_DURATION";
        public const string DAILY_DRAW_LIMIT = "DAILY_DRAW_LIMIT";
        public const string DAILY_BREAK_DRAW_LIMIT = "DAILY_BREAK_DRAW_LIMIT";
        public const string DRAW_AD_COUNT = "DRAW_AD_COUNT";
        public const string DAILY_DROP_COUNT = "DAILY_DROP_COUNT";
        public const string DAILY_DROP_DELAY = "DAILY_DROP_DELAY";
        public const string DAILY_POP_COUNT = "DAILY_POP_COUNT";
        public const string TASK_DOUBLE_LIMIT_TIME = "TASK_DOUBLE_LIMIT_TIME";
        public const string DEFAULT_CURRENCY_RATIO = "DEFAULT_CURRENCY_RATIO";
        public const string INIT_GAS = "INIT_GAS";
        public const string INIT_COIN = "INIT_COIN";
        public const string FREE_GAS_RATIO="FREE_GAS_RATIO"; 
        public const string MOCK_APP_ID = "mock_appid";

        public const string SOCIAL_WECHAT = "wechat";

        public const string MISSION_DAILY_BONUS = "daily_bigbonus";
        public const string MISSION_DAILY_SHARE = "daily_share";
        public const string MISSION_DAILY_VIDEO = "daily_videoreward";
        public const string MISSION_DAILY_SPIN = "daily_roulette";
        public const string MISSION_INIT_COIN = "initial_coin";
        /// <summary>
        /// Unlike the full mission ids around it, this one ends in an underscore, as
        /// MISSION_JACKPOT does; the jackpot constants below show that pattern being used as a
        /// prefix.
        /// </summary>
        public const string MISSION_SIGN = "sign_";
        public const string MISSION_DAILY_DROPCOIN = "daily_dropcoin";
        public const string MISSION_DAILY_POPCOIN = "daily_popcoin";
        public const string MISSION_EGG = "egg";
        public const string MISSION_JACKPOT = "act_";
        /// <summary>
        /// The jackpot ids are joined at compile time, so MISSION_JACKPOT_CHANCE is
        /// "act_chancedaily". The parentheses around the first literal change nothing.
        /// </summary>
        public const string MISSION_JACKPOT_VIDEO_CHANCE = MISSION_JACKPOT + ("chancevideo");
        public const string MISSION_JACKPOT_CHANCE = MISSION_JACKPOT + "chancedaily";
        public const string MISSION_JACKPOT_COINBAG = MISSION_JACKPOT + "coinsbox";

        public const string MISSION_TYPE_GLOBAL = "global";
        public const string MISSION_TYPE_DAILY = "daily";

        public const string CREDIT_COIN = "coin";
        public const string CREDIT_CASH = "cash";

        /// <summary>
        /// These arrays are static readonly, so the references are fixed but their elements can
        /// still be overwritten at run time. The random dampings halve at each step, from 1.0 down
        /// to 0.125.
        /// </summary>
        public static readonly int[] CREDIT_COIN_DAMPINGS = new int[] {48000, 55000, 62000};
        public static readonly float[] CREDIT_COINRANDOM_DAMPINGS = new float[] {1.0f, 0.5f, 0.25f, 0.125f};

        /// <summary>
        /// GetBreakReward indexes this by damping level. Level 0 gives a basis of 50, and level 4
        /// or above gives 10. The reward is then drawn below that basis.
        /// </summary>
        public static readonly int[] CREDIT_BREAK_EGG_REWARD = new int[] {50, 40, 30, 20, 10};

        public const string ACT_PRIZEINFO_NAME = "act_prize_info_realname";
        public const string ACT_PRIZEINFO_ADDR = "act_prize_info_addr";
        public const string ACT_PRIZEINFO_PHONE = "act_prize_info_phonenum";
        public const string ACT_PRIZEINFO_COMMENT = "act_prize_info_comment";

        public const int RANKING_DEFAULT_COUNT = 50;

        /// <summary>
        /// Despite the CODE_ prefix, each value is the message text itself rather than a numeric
        /// code.
        /// </summary>
        public const string CODE_OK = "操作成功";
        public const string CODE_ERR = "操作失败";
        public const string CODE_ERR_PARAM = "参数错误";
        public const string CODE_ERR_SIGN = "签名错误";
        public const string CODE_ERR_SERVER = "服务器错误";
        public const string CODE_MISSION_GLOBAL_COUNT = "这个任务奖励已经领取过啦";
        public const string CODE_MISSION_SIGNED = "今天已经签过到啦,请勿重复签到";
        public const string CODE_MISSION_DAILY_COUNT = "当前奖励超出每日领取次数上限";
        public const string CODE_MISSION_DAYS_INTERVAL = "超出最短天数间隔限制";
        public const string CODE_MISSION_MINUTES_INTERVAL = "超出最短分钟数间隔限制";
        public const string CODE_MISSION_DAILY_BONUS = "超出当日任务奖励限额";
        public const string CODE_MISSION_BONUS_MAX = "超出限额";
        public const string CODE_MISSION_REQUEST_TIMEOUT = "网络请求超时，请重试";
        public const string CODE_MULTIPLY_TWICE = "已经翻倍过了";
        public const string CODE_MULTIPLY_TIMEOUT = "已过可翻倍时间";
        public const string CODE_MULTIPLY_UNSUPPORTED = "奖励不支持翻倍";
        public const string CODE_MULTIPLY_TOO_BIG = "翻倍倍数异常";
        public const string CODE_MULTIPLY_ZERO_BONUS = "奖励为0,不可翻倍";

        /// <summary>
        /// This is a double, unlike the integer limits elsewhere in this class, so its fractional
        /// part is kept.
        /// </summary>
        public const double DRAW_PHONE_PIECE_MAX_NUM = 9.8;
        public const string DRAW_TYPE_PHONE = "phone";
        public const string DRAW_TYPE_TV = "tv";
    }
}
