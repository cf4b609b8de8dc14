/*
 * Defines fixed integer keys, sorted into nested classes by screen or feature, under a namespace
 * named for localization. The groups cover splash, menus, the card table, dialogs, tutorial, game
 * modes, rewards, missions, opponents, table talk, story text, store, collections, items and video
 * captions. Every member is a public const int, so it is implicitly static, set at compile time
 * and usable as a switch case label or attribute argument. The file has no methods, no shared
 * state and no required call order. Callers reach a key as TranslationKeys.<group>.<name>, and
 * nothing here maps a number back to a name or to text.
 */
using UnityEngine;

namespace LanvaTia.App.Localization
{
	/// <summary>
	/// Outer container for the key groups; it declares no members of its own, so everything useful
	/// sits in the nested classes. Neither this class nor the nested ones are static, so instances
	/// can be created, but const members are read only through the type name, never through an
	/// instance. Because each value is a const, every use site compiles the number into itself; a
	/// changed value reaches only code compiled after the change, and any copy of the old number
	/// stored elsewhere keeps the old value.
	/// </summary>
	public class TranslationKeys
	{
		/// <summary>
		/// Nine keys under the Splash_Context path. The group name is part of every reference, so
		/// moving a key to another group breaks every use of the old path even though the number
		/// stays the same.
		/// </summary>
		public class Splash_Context
		{
			/// <summary>
			/// Nothing in the file makes values unique, within a group or across groups. The
			/// compiler accepts two members with the same number, and only a switch that lists both
			/// as case labels would reject them as duplicate cases. A new key should therefore be
			/// checked against the existing numbers before use.
			/// </summary>
			public const int loading = -269018605;
            public const int downloading = 1370462129;
            public const int splash_copyright = -1564553992;
            public const int connection_error = -1463984528;
            public const int please_update = -1911569835;
            public const int download_failed = 486674859;
            /// <summary>
            /// privacy_policy, terms_of_service and rules_acceptance are three separate keys with
            /// unrelated values, so showing all three means referencing each by name.
            /// </summary>
            public const int privacy_policy = -863605486;
            public const int terms_of_service = -451338482;
            public const int rules_acceptance = -1252714584;
		}
		/// <summary>
		/// Ten keys under the MainMenu_Context path. Several overlap in topic with members of other
		/// groups but are different constants. For example, iap_restore_success here is 178289108
		/// while Dialog_Context.button_restore_purchases is -982335370, and rate_me_title here is
		/// 1471977113 while Dialog_Context.rateMe_description is 211199863.
		/// </summary>
		public class MainMenu_Context
		{
			public const int setting_title = 1370344658;
            public const int confirm_for_quit_game = 1273020630;
            public const int menu_play = 408871869;
            public const int menu_morefun = 1908147425;
            public const int menu_removeads = -758901053;
            public const int iap_restore_success = 178289108;
            public const int reboot_message = 1326291300;
            /// <summary>
            /// setting_notifications and setting_help belong to this group only; the settings
            /// dialog keys such as title_push_notification live in Dialog_Context with their own
            /// numbers.
            /// </summary>
            public const int setting_notifications = -2008865438;
            public const int setting_help = -94704249;
            public const int rate_me_title = 1471977113;
		}
		/// <summary>
		/// Thirty-two keys under the MainGame_Context path. Related keys here do not form numeric
		/// runs: pass_card, pass_card_message and the three direction keys all have unrelated
		/// values. A direction or state chosen at run time must therefore be turned into a key with
		/// an explicit mapping, not by adding an offset to one of them.
		/// </summary>
		public class MainGame_Context
		{
			public const int leave_game_confirm = 1505115455;
            /// <summary>
            /// pass_card and pass_card_message are separate keys, 260570298 and 1962887554, and
            /// neither names a direction; the direction keys come further down.
            /// </summary>
            public const int pass_card = 260570298;
            public const int pass_card_message = 1962887554;
            public const int scoreboard_title = -595624911;
            public const int scoreboard_col_round = 895105896;
            public const int scoreboard_howToWin = -96548744;
            public const int scoreboard_col_total = 896951582;
            public const int scoreboard_label_placed = -124691473;
            public const int scoreboard_playAgain = 1760779749;
            public const int scoreboard_match_complete = -124886854;
            public const int scoreboard_close = -611239983;
            public const int scoreboard_next = -2097606150;
            /// <summary>
            /// The point, round and round_plural description keys are three distinct constants.
            /// Choosing the singular or plural round form means choosing between -244295735 and
            /// 223582394 by name, since neither value follows from the other by any step used
            /// elsewhere in this file.
            /// </summary>
            public const int format_game_desc_point = -246154293;
            public const int format_game_desc_round = -244295735;
            public const int format_game_desc_round_plural = 223582394;
            public const int ingame_setting_back_to_game = -1903812271;
            /// <summary>
            /// have_shot (-197476947) and has_shot (-1344139325) are two independent keys, so code
            /// that shows one form or the other has to name the matching member itself.
            /// </summary>
            public const int have_shot = -197476947;
            public const int has_shot = -1344139325;
            public const int the_moon = -388673453;
            /// <summary>
            /// The three direction keys are left -722976660, right -931778985 and across 687720356.
            /// They are neither ordered nor spaced evenly, so a direction index cannot be turned
            /// into a key by arithmetic; a switch or lookup table is needed.
            /// </summary>
            public const int pass_card_left = -722976660;
            public const int pass_card_right = -931778985;
            public const int pass_card_across = 687720356;
            public const int exit_to_menu = 292729542;
            /// <summary>
            /// scoreboard_continue is not Common_Context.continue_upercase (2037240358), and
            /// scoreboard_close is not Common_Context.close (1584601294). Swapping one for the
            /// other compiles but selects a different number.
            /// </summary>
            public const int scoreboard_continue = -448931794;
            public const int button_redo = -1679210969;
            public const int button_reshuffle = 933998301;
            public const int number_round = -409775780;
            /// <summary>
            /// revive_title/revive_content and redo_title/redo_content form two title-and-content
            /// pairs. button_redo further up is a third, separate key.
            /// </summary>
            public const int revive_title = -1830869198;
            public const int revive_content = -564892973;
            public const int redo_title = 843376155;
            public const int redo_content = 994448252;
            public const int scoreboard_round_complete = 158153489;
		}
		/// <summary>
		/// Twenty-eight keys under the Common_Context path, reused by name wherever short shared
		/// words are needed. C# identifiers are case-sensitive, so yes and YES are different
		/// members with different values, -1955869891 and -1955901667, and likewise no
		/// (-1310018901) and NO (-1310019925). Writing the wrong case compiles and silently picks
		/// the other key.
		/// </summary>
		public class Common_Context
		{
			public const int ok = -1310018874;
            public const int cancel = 1867796068;
            public const int yes = -1955869891;
            public const int no = -1310018901;
            public const int close = 1584601294;
            /// <summary>
            /// you is its own key, separate from you_got further down (524503490); the two are not
            /// interchangeable.
            /// </summary>
            public const int you = -1955869579;
            /// <summary>
            /// Point and round each come in four forms: singular, plural, and the uppercase
            /// versions of both. That gives eight separate constants. Adding a new countable unit
            /// in the same style means adding all four forms, and code choosing a form by count and
            /// case must name one of the four explicitly.
            /// </summary>
            public const int point_single = -1022176703;
            public const int point_plural = -1105074819;
            public const int round_single = -942367613;
            public const int round_plural = -1025265729;
            public const int point_single_upercase = 762720246;
            public const int point_plural_upercase = -404553670;
            public const int round_single_upercase = -536424460;
            public const int round_plural_upercase = -1703698376;
            /// <summary>
            /// Five time-unit keys: day, hour, minutes, second and weeks. Each is a standalone
            /// value with no ordering between them, so formatting a duration has to select the
            /// member for the unit it shows.
            /// </summary>
            public const int time_to_day = 1632937952;
            public const int time_to_hour = -918398432;
            public const int time_to_minutes = -1101496541;
            public const int time_to_second = -1807447632;
            public const int time_to_weeks = 1607959107;
            public const int tap_to_play = 1511022642;
            public const int YES = -1955901667;
            public const int NO = -1310019925;
            /// <summary>
            /// reward here is -1993773287, while OpponentSelect_Context also declares a member
            /// named reward with value 697816972. The group prefix decides which number is used, so
            /// leaving it out or changing it changes the key.
            /// </summary>
            public const int reward = -1993773287;
            public const int you_got = 524503490;
            public const int level = 1592710746;
            public const int game_rules = -1084369580;
            public const int continue_upercase = 2037240358;
            public const int skip = -502597655;
		}
	   	/// <summary>
	   	/// Thirty-two keys under the AI_Context path: sixteen numbered AI_001 to AI_016 and sixteen
	   	/// lowercase names. The numbered keys form two runs that each rise by one. AI_001 to AI_009
	   	/// cover -449746884 to -449746876, and AI_010 to AI_016 cover -449746854 to -449746848. The
	   	/// gap of 22 between AI_009 and AI_010 means adding an index to AI_001 only works for
	   	/// indexes 0 to 8.
	   	/// </summary>
	   	public class AI_Context
		{
			public const int AI_001 = -449746884;
            public const int AI_002 = -449746883;
            public const int AI_003 = -449746882;
            public const int AI_004 = -449746881;
            public const int AI_005 = -449746880;
            public const int AI_006 = -449746879;
            public const int AI_007 = -449746878;
            public const int AI_008 = -449746877;
            public const int AI_009 = -449746876;
            public const int AI_010 = -449746854;
            public const int AI_011 = -449746853;
            public const int AI_012 = -449746852;
            public const int AI_013 = -449746851;
            public const int AI_014 = -449746850;
            public const int AI_015 = -449746849;
            public const int AI_016 = -449746848;
            /// <summary>
            /// The sixteen name keys are separate from the character keys in Store_Context. For
            /// example, cleo here is -48583179 and Store_Context.character_cleo is 989582016; hoff
            /// here is -48431319 and Store_Context.character_hoff is 989733876. The names must be
            /// written exactly as they stand, since any other spelling is a different or
            /// nonexistent identifier.
            /// </summary>
            public const int bearcules = -950034606;
            public const int krodor = 791070465;
            public const int cleo = -48583179;
            public const int morgan = 845650022;
            public const int tom = 968280560;
            public const int polly = -1493976648;
            public const int eno = 968266116;
            public const int lionel = 811397221;
            public const int jade = -48385254;
            public const int willow = 1126226908;
            public const int alfred = 498982840;
            public const int watson = 1119083786;
            public const int pandiego = -2097855219;
            public const int andromeda = 2036191879;
            public const int loenardo = -1187665398;
            public const int hoff = -48431319;
		}
		/// <summary>
		/// Thirty-seven keys under the Dialog_Context path. Their prefixes split them into
		/// families: watchAd_, rateMe_, title_, content_, button_, nec_ and a few standalone keys.
		/// The prefixes use mixed case (watchAd_, rateMe_, button_Back_to_menu), and each must be
		/// written exactly as it stands.
		/// </summary>
		public class Dialog_Context
		{
			public const int watchAd_description = 228087341;
            public const int watchAd_button_watch = 1697584497;
            public const int watchAd_button_notnow = 840789697;
            public const int rateMe_description = 211199863;
            public const int rateMe_button_rate = 176271688;
            public const int rateMe_button_no = 996830249;
            public const int rateMe_button_later = 1163914020;
            public const int title_facebook = 1774893167;
            /// <summary>
            /// title_ and content_ come in four matching pairs: game_speed, sound_fx, music and
            /// push_notification. The members of a pair have unrelated numbers, so a settings row
            /// that needs both must name both keys.
            /// </summary>
            public const int title_game_speed = 539871523;
            public const int title_sound_fx = -1274546261;
            public const int title_music = 857594140;
            public const int title_push_notification = 268652135;
            public const int content_game_speed = -29653022;
            public const int content_sound_fx = 128211498;
            public const int content_music = -1038770435;
            public const int content_push_notification = 1503939272;
            public const int button_rules = 1396150732;
            public const int button_abort_game = -1770564628;
            public const int button_restore_purchases = -982335370;
            /// <summary>
            /// button_on and button_off are two independent values, -792888022 and 1190274948, so a
            /// toggle showing its state has to switch between the two members rather than derive
            /// one from the other.
            /// </summary>
            public const int button_on = -792888022;
            public const int button_off = 1190274948;
            public const int title_tooltip = 1256446266;
            public const int button_tooltip_ok = 42988515;
            public const int title_support = 541755654;
            public const int content_support = -798467417;
            public const int button_support = -1732384924;
            /// <summary>
            /// The nec_ keys (title, content, more_options, free_gem) share a prefix but not a
            /// number range. nec_free_gem sits apart from the others, after store_purchase_error,
            /// and all of them are referenced by name as they stand.
            /// </summary>
            public const int nec_title = -1627083517;
            public const int nec_content = 1999618148;
            public const int nec_more_options = 784364201;
            public const int button_Back_to_menu = -1339110666;
            public const int store_purchase_error = 923227786;
            public const int nec_free_gem = 887926897;
            public const int no_ad_available = -1023145975;
            public const int title_purchase_item = 863447944;
            public const int title_reshuffle = -1227882275;
            public const int title_shop = -942000865;
            public const int card_theme = 1825035388;
		}
		/// <summary>
		/// Fourteen keys under the Tutorial_Context path. tutorial_step_1 to tutorial_step_6 rise
		/// by one, from -383125046 to -383125041, so step n equals tutorial_step_1 + (n - 1) for n
		/// from 1 to 6. For example, step 4 is -383125046 + 3 = -383125043, which matches
		/// tutorial_step_4. Past step 6 there is no key.
		/// </summary>
		public class Tutorial_Context
		{
			public const int tutorial_step_1 = -383125046;
            public const int tutorial_step_2 = -383125045;
            public const int tutorial_step_3 = -383125044;
            public const int tutorial_step_4 = -383125043;
            public const int tutorial_step_5 = -383125042;
            public const int tutorial_step_6 = -383125041;
            /// <summary>
            /// The next, skip and close button keys (-999886572, -999732320, -941671433) are
            /// tutorial-specific and differ from Common_Context.skip and Common_Context.close.
            /// </summary>
            public const int tutorial_button_next = -999886572;
            public const int tutorial_button_skip = -999732320;
            public const int tutorial_button_close = -941671433;
            /// <summary>
            /// The ask_before_start prompt has its own confirm and deny buttons, distinct from
            /// Common_Context yes, no, ok and cancel.
            /// </summary>
            public const int tutorial_ask_before_start = 886637300;
            public const int tutorial_ask_button_confirm = -1571533435;
            public const int tutorial_ask_button_deny = -82209433;
            public const int tutorial_swipe_game_mode = -2083605953;
            public const int tutorial_you_have_earned_star = 881000495;
		}
		/// <summary>
		/// Thirty-four keys under the GameMode_Context path. Six modes appear: classic, omnibus,
		/// petite, prairie, breakers and diggin. Each mode has exactly five keys: name, short_desc,
		/// long_desc, rules and unlock. None of these five follows from another by arithmetic, so
		/// adding a mode means adding all five members and wiring each by name.
		/// </summary>
		public class GameMode_Context
		{
			/// <summary>
			/// game_mode_button_play and game_mode_button_play_watch_ad are two distinct keys
			/// (724132252 and 695739606) for the play button's two forms. The grand-prize label and
			/// game_rule_win are single keys shared by every mode.
			/// </summary>
			public const int game_mode_button_play = 724132252;
            public const int game_mode_button_play_watch_ad = 695739606;
            public const int game_mode_label_grand_prize = 1691892623;
            public const int game_mode_name_classic = -405030717;
            public const int game_mode_short_desc_classic = -901241364;
            public const int game_mode_long_desc_classic = 2079659778;
            public const int game_mode_name_omnibus = 1695399928;
            public const int game_mode_short_desc_omnibus = 1199189281;
            public const int game_mode_long_desc_omnibus = -114876873;
            public const int game_mode_name_petite = -1586457398;
            public const int game_mode_short_desc_petite = 614293121;
            public const int game_mode_long_desc_petite = 1403187883;
            public const int game_mode_rules_classic = -30972923;
            public const int game_mode_rules_omnibus = 2069457722;
            public const int game_mode_rules_petite = 88176968;
            public const int game_rule_win = 1977357616;
			/// <summary>
			/// The prairie, breakers and diggin keys follow the same name, short_desc, long_desc
			/// and rules layout as the first three modes. Their unlock keys are grouped separately
			/// after the blank line.
			/// </summary>
			public const int game_mode_name_prairie = -1580908715;
            public const int game_mode_short_desc_prairie = -2077119362;
            public const int game_mode_long_desc_prairie = 903781780;
            public const int game_mode_rules_prairie = -1206850921;
            public const int game_mode_name_breakers = -286154250;
            public const int game_mode_short_desc_breakers = 1511184877;
            public const int game_mode_long_desc_breakers = -570160233;
            public const int game_mode_rules_breakers = -1575264524;
            public const int game_mode_name_diggin = -1926702663;
            public const int game_mode_short_desc_diggin = 274047856;
            public const int game_mode_long_desc_diggin = 1062942618;
            public const int game_mode_rules_diggin = -252068297;

            /// <summary>
            /// The six unlock keys sit together, one per mode, in the same mode order as the name
            /// keys. Their values are unrelated, so a mode index still needs a table or switch to
            /// reach its unlock key.
            /// </summary>
            public const int game_mode_unlock_classic = -58626244;
            public const int game_mode_unlock_omnibus = 2041804401;
            public const int game_mode_unlock_petite = -328357071;
            public const int game_mode_unlock_prairie = -1234504242;
            public const int game_mode_unlock_breakers = 1862449821;
            public const int game_mode_unlock_diggin = -668602336;
            
		}
		/// <summary>
		/// Seven keys under the EndOfMatch_Context path. format_player_rank and
		/// format_player_rank_last are two separate keys, so the last-place case is a different
		/// member and not a different argument. The four rank keys, first to fourth, are the only
		/// rank positions defined here.
		/// </summary>
		public class EndOfMatch_Context
		{
			public const int format_player_rank = -1972242035;
            public const int format_player_rank_last = 820658696;
            public const int rank_first = 1359198952;
            public const int rank_second = -446471364;
            public const int rank_third = 1372089759;
            public const int rank_fourth = -808875806;
            /// <summary>
            /// safeguard_message is a single key with no paired title in this group.
            /// </summary>
            public const int safeguard_message = 1320067477;
		}
		/// <summary>
		/// Twenty-eight keys under the RewardBundle_Context path. The bundle descriptions cover the
		/// six modes by four ranks, 24 keys in all, and their numbers follow no pattern. For
		/// example, classic first rank is 772194600 and classic second rank is -874503702. Finding
		/// a description from a mode and a rank therefore needs an explicit two-level mapping.
		/// </summary>
		public class RewardBundle_Context
		{
			public const int bundle_desc_game_mode_classic_first_rank = 772194600;
            public const int bundle_desc_game_mode_classic_second_rank = -874503702;
            public const int bundle_desc_game_mode_classic_third_rank = -22533935;
            public const int bundle_desc_game_mode_classic_fourth_rank = -1345481724;
            public const int bundle_desc_game_mode_omnibus_first_rank = 1356961491;
            public const int bundle_desc_game_mode_omnibus_second_rank = 73400735;
            public const int bundle_desc_game_mode_omnibus_third_rank = 562232956;
            public const int bundle_desc_game_mode_omnibus_fourth_rank = -397577287;
            public const int bundle_desc_game_mode_petite_first_rank = 1502680319;
            public const int bundle_desc_game_mode_petite_second_rank = 295717107;
            public const int bundle_desc_game_mode_petite_third_rank = 707951784;
            public const int bundle_desc_game_mode_petite_fourth_rank = -175260915;
            public const int bundle_desc_game_mode_prairie_first_rank = -1201812650;
            public const int bundle_desc_game_mode_prairie_second_rank = -1939186308;
            public const int bundle_desc_game_mode_prairie_third_rank = -1996541185;
            public const int bundle_desc_game_mode_prairie_fourth_rank = 1884802966;
            public const int bundle_desc_game_mode_breakers_first_rank = 1689848979;
            public const int bundle_desc_game_mode_breakers_second_rank = 1802978271;
            public const int bundle_desc_game_mode_breakers_third_rank = 895120444;
            public const int bundle_desc_game_mode_breakers_fourth_rank = 1332000249;
            public const int bundle_desc_game_mode_diggin_first_rank = -912280400;
            public const int bundle_desc_game_mode_diggin_second_rank = -1553621150;
            public const int bundle_desc_game_mode_diggin_third_rank = -1707008935;
            public const int bundle_desc_game_mode_diggin_fourth_rank = -2024599172;
            /// <summary>
            /// The chest animation keys include a singular and a plural reward-count form
            /// (937656501 and 1468913570). The form is chosen by naming the member, since the
            /// plural does not follow from the singular.
            /// </summary>
            public const int chest_animation_title = 468782815;
            public const int chest_animation_num_reward_singular = 937656501;
            public const int chest_animation_num_reward_plural = 1468913570;
            /// <summary>
            /// game_mode_reward is one key for all modes, unlike the per-mode, per-rank bundle
            /// descriptions above.
            /// </summary>
            public const int game_mode_reward = 749790782;
		}
		/// <summary>
		/// Thirty keys under the Mission_Context path. Eleven mission_desc_type_ keys each name a
		/// kind of mission. The four mission_rank_ keys are separate from EndOfMatch_Context
		/// rank_first to rank_fourth, for example 1280618873 here against 1359198952 there. The
		/// three medal keys are gold, silver and bronze.
		/// </summary>
		public class Mission_Context
		{
			public const int mission_panel_title = 1233588033;
            public const int mission_label_completed = -1690349660;
            /// <summary>
            /// The description keys are named for their parameters (x, y, type) but are plain
            /// integers. Nothing in this file fills in or checks those parameters.
            /// </summary>
            public const int mission_desc_type_win_x_matches = 17162454;
            public const int mission_desc_type_defeat_x_opponent_y_times = 779752478;
            public const int mission_desc_type_play_x_matches_in_game_mode_y = 1135175579;
            public const int mission_desc_type_win_x_matches_in_game_mode_y = -1332213703;
            public const int mission_desc_type_finish_x_place_y_times = 1942047528;
            public const int mission_desc_type_finish_atleast_x_place_y_times = 1844627455;
            public const int mission_desc_type_openchest_x_chests = -624160108;
            public const int mission_desc_type_openchest_x_type_chests = 417720949;
            public const int mission_desc_type_reach_level_x = 150747326;
            public const int mission_desc_type_earn_x_stars = -2005383738;
            public const int mission_desc_type_earn_x_gems = -1450534657;
            public const int mission_rank_first = 1280618873;
            public const int mission_rank_second = 1412513483;
            public const int mission_rank_third = 1293509680;
            public const int mission_rank_fourth = 1050109041;
            public const int gold = 26718249;
            public const int silver = 244462742;
            public const int bronze = -233838813;
            /// <summary>
            /// Five unit words come as singular and plural pairs: time/times, star/stars, gem/gems,
            /// match/matches and chest/chests. The pairs are not numerically linked; type_star is
            /// 1890642446 and type_stars is -1519626203. A count-based choice must pick the member
            /// by name.
            /// </summary>
            public const int type_time = 1890662025;
            public const int type_times = -1519019254;
            public const int type_star = 1890642446;
            public const int type_stars = -1519626203;
            public const int type_gem = 1862091795;
            public const int type_gems = 1890270912;
            public const int type_match = -1525715575;
            public const int type_matches = -1628816393;
            public const int type_chest = -1534756155;
            public const int type_chests = -332800434;
		}
		/// <summary>
		/// Twenty-one keys under the StarMap_Context path. Eighteen of them end in _name and each
		/// stands alone. completed here is -1416587939 while Collections_Context.completed is
		/// -2097901345, so the group prefix decides which number is used.
		/// </summary>
		public class StarMap_Context
		{
			public const int star_progression = 2086153468;
            public const int completed = -1416587939;
            public const int star_map = 1177196701;
            public const int rocket_name = -1757531224;
            public const int book_name = 2010972467;
            public const int guitar_name = 883276722;
            public const int tree_of_life_name = -1632428647;
            public const int lion_name = -664742944;
            public const int flower_name = -1912398719;
            public const int wedding_cake_name = 1374578713;
            public const int magnifying_glass_name = -695183394;
            public const int hourglass_name = 1446665856;
            public const int mystic_door_name = -1523779118;
            public const int dragon_name = -1907594295;
            public const int ancient_dice_name = 1654430830;
            public const int ursa_bear_name = 538662608;
            public const int candle_name = 1649345295;
            public const int phoenix_name = -1281600791;
            public const int owl_name = 1461243156;
            public const int kraken_name = 789819906;
            public const int temple_name = 1626231247;
		}
		/// <summary>
		/// Seven keys under the OpponentSelect_Context path. back, spin and play are short words
		/// that exist only in this group. respin and respin_watch_ad are two separate keys
		/// (697711954 and 612898272) for the plain and the ad-gated respin.
		/// </summary>
		public class OpponentSelect_Context
		{
			public const int back = -473497468;
            public const int spin = -472976417;
            public const int respin = 697711954;
            public const int play = -473069871;
            /// <summary>
            /// This reward is 697816972, not Common_Context.reward (-1993773287); both are named
            /// reward, so the enclosing class decides the value.
            /// </summary>
            public const int reward = 697816972;
            public const int opponent_select_title = 93030138;
            public const int respin_watch_ad = 612898272;
		}
		/// <summary>
		/// Key group reached as TranslationKeys.TableTalk, with no _Context suffix, so references
		/// must use that exact name. Seven general keys come first, then single first-time and
		/// unlock lines. After those come per-character families whose variants _1 to _3, or _1 and
		/// _2, rise by one. Sets differ: Onboarding covers three characters, the Normal families
		/// thirteen, and Wedding two.
		/// </summary>
		public class TableTalk
		{
			/// <summary>
			/// The seven general keys carry no character name: Idle, two shuffle moments, and
			/// positive and negative outcomes for a trick and for a round. Their values are
			/// unrelated to one another.
			/// </summary>
			public const int Idle = 1987989377;
            public const int Shuffle_round = -938164293;
            public const int Shuffle_after_round = -1414447656;
            public const int Trick_taken_positive = -2023791990;
            public const int Trick_taken_negative = -1850485562;
            public const int Round_completed_positive = 1943670507;
            public const int Round_completed_negative = 2116976935;
            /// <summary>
            /// The FTUE_ and Unlock_Krodor_ keys each have only a _1 variant. A variant index above
            /// 1 has no member for these lines.
            /// </summary>
            public const int FTUE_bearcules_shuffle_1 = -1256397748;
            public const int FTUE_cleo_shuffle_1 = -949550765;
            public const int FTUE_morgan_shuffle_1 = -1308529148;
            public const int Unlock_Krodor_bearcules_shuffle_1 = 1018036398;
            public const int Unlock_Krodor_krodor_shuffle_1 = 338191805;
            public const int Unlock_Krodor_polly_shuffle_1 = 329567124;
            /// <summary>
            /// Onboarding covers bearcules, cleo and morgan only. Each has three phases,
            /// after_shuffle, round_completed_positive and round_completed_negative, with three
            /// variants each: 27 keys. Within a run the values rise by one. For example,
            /// Onboarding_cleo_after_shuffle_1 is 732538931 and _3 is 732538933, so _2 is _1 + 1.
            /// The runs of different characters and phases have unrelated starting values.
            /// </summary>
            public const int Onboarding_bearcules_after_shuffle_1 = 1852290886;
            public const int Onboarding_bearcules_after_shuffle_2 = 1852290887;
            public const int Onboarding_bearcules_after_shuffle_3 = 1852290888;
            public const int Onboarding_cleo_after_shuffle_1 = 732538931;
            public const int Onboarding_cleo_after_shuffle_2 = 732538932;
            public const int Onboarding_cleo_after_shuffle_3 = 732538933;
            public const int Onboarding_morgan_after_shuffle_1 = -395692188;
            public const int Onboarding_morgan_after_shuffle_2 = -395692187;
            public const int Onboarding_morgan_after_shuffle_3 = -395692186;
            public const int Onboarding_bearcules_round_completed_positive_1 = 1598394290;
            public const int Onboarding_bearcules_round_completed_positive_2 = 1598394291;
            public const int Onboarding_bearcules_round_completed_positive_3 = 1598394292;
            public const int Onboarding_cleo_round_completed_positive_1 = 702789797;
            public const int Onboarding_cleo_round_completed_positive_2 = 702789798;
            public const int Onboarding_cleo_round_completed_positive_3 = 702789799;
            public const int Onboarding_morgan_round_completed_positive_1 = -1450938156;
            public const int Onboarding_morgan_round_completed_positive_2 = -1450938155;
            public const int Onboarding_morgan_round_completed_positive_3 = -1450938154;
            public const int Onboarding_bearcules_round_completed_negative_1 = 642147054;
            public const int Onboarding_bearcules_round_completed_negative_2 = 642147055;
            public const int Onboarding_bearcules_round_completed_negative_3 = 642147056;
            public const int Onboarding_cleo_round_completed_negative_1 = -253457439;
            public const int Onboarding_cleo_round_completed_negative_2 = -253457438;
            public const int Onboarding_cleo_round_completed_negative_3 = -253457437;
            public const int Onboarding_morgan_round_completed_negative_1 = 1887781904;
            public const int Onboarding_morgan_round_completed_negative_2 = 1887781905;
            public const int Onboarding_morgan_round_completed_negative_3 = 1887781906;
            /// <summary>
            /// Normal shuffle_round lines cover thirteen characters with variants _1 to _3. Each
            /// run rises by one; Normal_watson_shuffle_round_1 is -487220754 and _3 is -487220752.
            /// Characters follow the order bearcules, cleo, morgan, watson, krodor, alfred, tom,
            /// jade, pandiego, willow, eno, polly, lionel, and the after_shuffle_round and
            /// round_positive families repeat that order.
            /// </summary>
            public const int Normal_bearcules_shuffle_round_1 = 1574016580;
            public const int Normal_bearcules_shuffle_round_2 = 1574016581;
            public const int Normal_bearcules_shuffle_round_3 = 1574016582;
            public const int Normal_cleo_shuffle_round_1 = -803845351;
            public const int Normal_cleo_shuffle_round_2 = -803845350;
            public const int Normal_cleo_shuffle_round_3 = -803845349;
            public const int Normal_morgan_shuffle_round_1 = 517938506;
            public const int Normal_morgan_shuffle_round_2 = 517938507;
            public const int Normal_morgan_shuffle_round_3 = 517938508;
            public const int Normal_watson_shuffle_round_1 = -487220754;
            public const int Normal_watson_shuffle_round_2 = -487220753;
            public const int Normal_watson_shuffle_round_3 = -487220752;
            public const int Normal_krodor_shuffle_round_1 = 442217957;
            public const int Normal_krodor_shuffle_round_2 = 442217958;
            public const int Normal_krodor_shuffle_round_3 = 442217959;
            public const int Normal_alfred_shuffle_round_1 = -1859092324;
            public const int Normal_alfred_shuffle_round_2 = -1859092323;
            public const int Normal_alfred_shuffle_round_3 = -1859092322;
            public const int Normal_tom_shuffle_round_1 = -1326523870;
            public const int Normal_tom_shuffle_round_2 = -1326523869;
            public const int Normal_tom_shuffle_round_3 = -1326523868;
            public const int Normal_jade_shuffle_round_1 = 1677485630;
            public const int Normal_jade_shuffle_round_2 = 1677485631;
            public const int Normal_jade_shuffle_round_3 = 1677485632;
            public const int Normal_pandiego_shuffle_round_1 = -1251600975;
            public const int Normal_pandiego_shuffle_round_2 = -1251600974;
            public const int Normal_pandiego_shuffle_round_3 = -1251600973;
            public const int Normal_willow_shuffle_round_1 = 1090434240;
            public const int Normal_willow_shuffle_round_2 = 1090434241;
            public const int Normal_willow_shuffle_round_3 = 1090434242;
            public const int Normal_eno_shuffle_round_1 = -2135623242;
            public const int Normal_eno_shuffle_round_2 = -2135623241;
            public const int Normal_eno_shuffle_round_3 = -2135623240;
            public const int Normal_polly_shuffle_round_1 = 1483348010;
            public const int Normal_polly_shuffle_round_2 = 1483348011;
            public const int Normal_polly_shuffle_round_3 = 1483348012;
            public const int Normal_lionel_shuffle_round_1 = -1501915319;
            public const int Normal_lionel_shuffle_round_2 = -1501915318;
            public const int Normal_lionel_shuffle_round_3 = -1501915317;
            /// <summary>
            /// after_shuffle_round keys mirror the shuffle_round set: the same thirteen characters,
            /// each with a run of three rising by one. Their numbers are unrelated to the matching
            /// shuffle_round run. Normal_bearcules_shuffle_round_1 is 1574016580, while
            /// Normal_bearcules_after_shuffle_round_1 is -2044577183.
            /// </summary>
            public const int Normal_bearcules_after_shuffle_round_1 = -2044577183;
            public const int Normal_bearcules_after_shuffle_round_2 = -2044577182;
            public const int Normal_bearcules_after_shuffle_round_3 = -2044577181;
            public const int Normal_cleo_after_shuffle_round_1 = 446643062;
            public const int Normal_cleo_after_shuffle_round_2 = 446643063;
            public const int Normal_cleo_after_shuffle_round_3 = 446643064;
            public const int Normal_morgan_after_shuffle_round_1 = 806610151;
            public const int Normal_morgan_after_shuffle_round_2 = 806610152;
            public const int Normal_morgan_after_shuffle_round_3 = 806610153;
            public const int Normal_watson_after_shuffle_round_1 = 1943754379;
            public const int Normal_watson_after_shuffle_round_2 = 1943754380;
            public const int Normal_watson_after_shuffle_round_3 = 1943754381;
            public const int Normal_krodor_after_shuffle_round_1 = 1495555394;
            public const int Normal_krodor_after_shuffle_round_2 = 1495555395;
            public const int Normal_krodor_after_shuffle_round_3 = 1495555396;
            public const int Normal_alfred_after_shuffle_round_1 = -598867271;
            public const int Normal_alfred_after_shuffle_round_2 = -598867270;
            public const int Normal_alfred_after_shuffle_round_3 = -598867269;
            public const int Normal_tom_after_shuffle_round_1 = 1890099135;
            public const int Normal_tom_after_shuffle_round_2 = 1890099136;
            public const int Normal_tom_after_shuffle_round_3 = 1890099137;
            public const int Normal_jade_after_shuffle_round_1 = -1752455461;
            public const int Normal_jade_after_shuffle_round_2 = -1752455460;
            public const int Normal_jade_after_shuffle_round_3 = -1752455459;
            public const int Normal_pandiego_after_shuffle_round_1 = -1675447282;
            public const int Normal_pandiego_after_shuffle_round_2 = -1675447281;
            public const int Normal_pandiego_after_shuffle_round_3 = -1675447280;
            public const int Normal_willow_after_shuffle_round_1 = 772115421;
            public const int Normal_willow_after_shuffle_round_2 = 772115422;
            public const int Normal_willow_after_shuffle_round_3 = 772115423;
            public const int Normal_eno_after_shuffle_round_1 = 1245036627;
            public const int Normal_eno_after_shuffle_round_2 = 1245036628;
            public const int Normal_eno_after_shuffle_round_3 = 1245036629;
            public const int Normal_polly_after_shuffle_round_1 = -1183893561;
            public const int Normal_polly_after_shuffle_round_2 = -1183893560;
            public const int Normal_polly_after_shuffle_round_3 = -1183893559;
            public const int Normal_lionel_after_shuffle_round_1 = -624581722;
            public const int Normal_lionel_after_shuffle_round_2 = -624581721;
            public const int Normal_lionel_after_shuffle_round_3 = -624581720;
            /// <summary>
            /// round_positive keys again give thirteen characters three variants each, rising by
            /// one within a character; Normal_tom_round_positive_1 is -1050026988 and _3 is
            /// -1050026986.
            /// </summary>
            public const int Normal_bearcules_round_positive_1 = -1327586254;
            public const int Normal_bearcules_round_positive_2 = -1327586253;
            public const int Normal_bearcules_round_positive_3 = -1327586252;
            public const int Normal_cleo_round_positive_1 = -2026862083;
            public const int Normal_cleo_round_positive_2 = -2026862082;
            public const int Normal_cleo_round_positive_3 = -2026862081;
            public const int Normal_morgan_round_positive_1 = 293731820;
            public const int Normal_morgan_round_positive_2 = 293731821;
            public const int Normal_morgan_round_positive_3 = 293731822;
            public const int Normal_watson_round_positive_1 = -801434168;
            public const int Normal_watson_round_positive_2 = -801434167;
            public const int Normal_watson_round_positive_3 = -801434166;
            public const int Normal_krodor_round_positive_1 = -2053605199;
            public const int Normal_krodor_round_positive_2 = -2053605198;
            public const int Normal_krodor_round_positive_3 = -2053605197;
            public const int Normal_alfred_round_positive_1 = -379779878;
            public const int Normal_alfred_round_positive_2 = -379779877;
            public const int Normal_alfred_round_positive_3 = -379779876;
            public const int Normal_tom_round_positive_1 = -1050026988;
            public const int Normal_tom_round_positive_2 = -1050026987;
            public const int Normal_tom_round_positive_3 = -1050026986;
            public const int Normal_jade_round_positive_1 = 1879954296;
            public const int Normal_jade_round_positive_2 = 1879954297;
            public const int Normal_jade_round_positive_3 = 1879954298;
            public const int Normal_pandiego_round_positive_1 = 1272582757;
            public const int Normal_pandiego_round_positive_2 = 1272582758;
            public const int Normal_pandiego_round_positive_3 = 1272582759;
            public const int Normal_willow_round_positive_1 = 861230390;
            public const int Normal_willow_round_positive_2 = 861230391;
            public const int Normal_willow_round_positive_3 = 861230392;
            public const int Normal_eno_round_positive_1 = -362303744;
            public const int Normal_eno_round_positive_2 = -362303743;
            public const int Normal_eno_round_positive_3 = -362303742;
            public const int Normal_polly_round_positive_1 = 156655372;
            public const int Normal_polly_round_positive_2 = 156655373;
            public const int Normal_polly_round_positive_3 = 156655374;
            public const int Normal_lionel_round_positive_1 = 2102772685;
            public const int Normal_lionel_round_positive_2 = 2102772686;
            public const int Normal_lionel_round_positive_3 = 2102772687;
            /// <summary>
            /// round_negative keys stop at _2 for every one of the thirteen characters, while the
            /// positive family reaches _3. A variant index of 3 therefore has no member here.
            /// Within a pair, _2 is _1 plus one; Normal_tom_round_negative_1 is -2006274224 and _2
            /// is -2006274223.
            /// </summary>
            public const int Normal_bearcules_round_negative_1 = 2011133806;
            public const int Normal_bearcules_round_negative_2 = 2011133807;
            public const int Normal_cleo_round_negative_1 = 1311857977;
            public const int Normal_cleo_round_negative_2 = 1311857978;
            public const int Normal_morgan_round_negative_1 = -662515416;
            public const int Normal_morgan_round_negative_2 = -662515415;
            public const int Normal_watson_round_negative_1 = -1757681404;
            public const int Normal_watson_round_negative_2 = -1757681403;
            public const int Normal_krodor_round_negative_1 = 1285114861;
            public const int Normal_krodor_round_negative_2 = 1285114862;
            public const int Normal_alfred_round_negative_1 = -1336027114;
            public const int Normal_alfred_round_negative_2 = -1336027113;
            public const int Normal_tom_round_negative_1 = -2006274224;
            public const int Normal_tom_round_negative_2 = -2006274223;
            public const int Normal_jade_round_negative_1 = 923707060;
            public const int Normal_jade_round_negative_2 = 923707061;
            public const int Normal_pandiego_round_negative_1 = 316335521;
            public const int Normal_pandiego_round_negative_2 = 316335522;
            public const int Normal_willow_round_negative_1 = -95016846;
            public const int Normal_willow_round_negative_2 = -95016845;
            public const int Normal_eno_round_negative_1 = -1318550980;
            public const int Normal_eno_round_negative_2 = -1318550979;
            public const int Normal_polly_round_negative_1 = -799591864;
            public const int Normal_polly_round_negative_2 = -799591863;
            public const int Normal_lionel_round_negative_1 = 1146525449;
            public const int Normal_lionel_round_negative_2 = 1146525450;
            /// <summary>
            /// Wedding lines cover only Cleo and Bearcules and use capitalised parts such as
            /// Shuffle_Round, Shuffle_After, Positive and Negative. Because C# identifiers are
            /// case-sensitive, these must be written exactly as they stand. Shuffle_Round,
            /// Shuffle_After and Positive run _1 to _3 and Negative only _1 and _2. For example,
            /// Wedding_Cleo_Negative_1 is 1225723355 and _2 is 1225723356.
            /// </summary>
            public const int Wedding_Cleo_Shuffle_Round_1 = 1993555878;
            public const int Wedding_Cleo_Shuffle_Round_2 = 1993555879;
            public const int Wedding_Cleo_Shuffle_Round_3 = 1993555880;
            public const int Wedding_Bearcules_Shuffle_Round_1 = -303875753;
            public const int Wedding_Bearcules_Shuffle_Round_2 = -303875752;
            public const int Wedding_Bearcules_Shuffle_Round_3 = -303875751;
            public const int Wedding_Cleo_Shuffle_After_1 = -467945356;
            public const int Wedding_Cleo_Shuffle_After_2 = -467945355;
            public const int Wedding_Cleo_Shuffle_After_3 = -467945354;
            public const int Wedding_Bearcules_Shuffle_After_1 = 1529590309;
            public const int Wedding_Bearcules_Shuffle_After_2 = 1529590310;
            public const int Wedding_Bearcules_Shuffle_After_3 = 1529590311;
            public const int Wedding_Cleo_Positive_1 = -2112996705;
            public const int Wedding_Cleo_Positive_2 = -2112996704;
            public const int Wedding_Cleo_Positive_3 = -2112996703;
            public const int Wedding_Bearcules_Positive_1 = 780351054;
            public const int Wedding_Bearcules_Positive_2 = 780351055;
            public const int Wedding_Bearcules_Positive_3 = 780351056;
            public const int Wedding_Cleo_Negative_1 = 1225723355;
            public const int Wedding_Cleo_Negative_2 = 1225723356;
            public const int Wedding_Bearcules_Negative_1 = -175896182;
            public const int Wedding_Bearcules_Negative_2 = -175896181;
		}
		/// <summary>
		/// Keys under the Narrative_Context path are named by chapter (C1 to C5), scene (S plus a
		/// number), speaker and step, plus Collect, Collection2, Mission, Character and
		/// Story_Opening families. Within one chapter, scene and speaker, single-digit steps rise
		/// by the step difference. For example, C2_S1_Watson_1 is 1253676536, _7 is 1253676542 and
		/// _9 is 1253676544. Two-digit steps break this: C2_S1_Watson_11 is 209267001.
		/// </summary>
		public class Narrative_Context
		{
			/// <summary>
			/// FTUE_Dialog_Step_1 to _5 run from 1848123905 to 1848123909, one apart, so step n is
			/// FTUE_Dialog_Step_1 + (n - 1) for n from 1 to 5. The OS_ and SM_ keys after them
			/// carry step numbers in their names but not in their values, which are unrelated.
			/// </summary>
			public const int FTUE_Dialog_Step_1 = 1848123905;
            public const int FTUE_Dialog_Step_2 = 1848123906;
            public const int FTUE_Dialog_Step_3 = 1848123907;
            public const int FTUE_Dialog_Step_4 = 1848123908;
            public const int FTUE_Dialog_Step_5 = 1848123909;
            public const int OS_Step1_KrodorMenu = 1228737670;
            public const int OS_Step2_Polly_Spin = -651786130;
            public const int OS_Step3_Polly_AfterSpin = -815223405;
            public const int OS_Step4_Polly_Respin = -350847649;
            public const int OS_Step5_Polly_AfterRespin = 821894536;
            public const int press_to_continue = -850692094;
            public const int SM_Step1_Krodor_Before = 566762957;
            public const int SM_Step2_Krodor_After = -1319440531;
            /// <summary>
            /// In C1_S1, star_map_1, 3, 4 and 5 keep the step rule: _1 is 738377855 and _5 is
            /// 738377859. star_map_2 is split into _2_won (-203719593) and _2_lose (-2020667532),
            /// neither of which sits in that run, so the match outcome is chosen by naming one of
            /// the two members.
            /// </summary>
            public const int C1_S1_Morgan_FTUE_Menu_1 = 851862036;
            public const int C1_S1_Morgan_FTUE_Menu_2 = 851862037;
            public const int C1_S1_Morgan_match_won = 1816300734;
            public const int C1_S1_Morgan_match_lose = 470420461;
            public const int C1_S1_notification = -1678530136;
            public const int C1_S1_Morgan_star_map_1 = 738377855;
            public const int C1_S1_Morgan_star_map_2_won = -203719593;
            public const int C1_S1_Morgan_star_map_2_lose = -2020667532;
            public const int C1_S1_Morgan_star_map_3 = 738377857;
            public const int C1_S1_Morgan_star_map_4 = 738377858;
            public const int C1_S1_Morgan_star_map_5 = 738377859;
            /// <summary>
            /// Steps in one scene are shared among speakers, and each speaker's keys follow the
            /// step number. In C1_S2, Bearcules_menu_1, _3 and _6 are 738155320, 738155322 and
            /// 738155325, while Morgan_menu_4 and _5 are -851656397 and -851656396. The speaker
            /// part of the name must therefore match the step, since Bearcules_menu_4 does not
            /// exist.
            /// </summary>
            public const int C1_S2_Bearcules_menu_1 = 738155320;
            public const int C1_S2_Cleo_menu_2 = 501243458;
            public const int C1_S2_Bearcules_menu_3 = 738155322;
            public const int C1_S2_Morgan_menu_4 = -851656397;
            public const int C1_S2_Morgan_menu_5 = -851656396;
            public const int C1_S2_Bearcules_menu_6 = 738155325;
            public const int C1_S3_Morgan_menu_1 = 655895409;
            public const int C1_S3_Cleo_menu_2 = 207840451;
            public const int C1_S3_Bearcules_menu_3 = -258917031;
            public const int C1_S3_Cleo_menu_4 = 207840453;
            public const int C1_S3_Morgan_menu_5 = 655895413;
            /// <summary>
            /// Description entries appear as desc, Desc and Decs in different scenes (for example
            /// C3_S3_Decs_9 and C3_S4_Decs_8). Each spelling is a separate identifier and must be
            /// used exactly as it stands.
            /// </summary>
            public const int C1_S3_desc_menu_6_watson_unlocked = -853921276;
            public const int C2_S1_Watson_1 = 1253676536;
            public const int C2_S1_Watson_2 = 1253676537;
            public const int C2_S1_Bearcules_3 = -1774686902;
            public const int C2_S1_Cleo_4 = -1669949658;
            public const int C2_S1_Bearcules_5 = -1774686900;
            public const int C2_S1_Cleo_6 = -1669949656;
            public const int C2_S1_Watson_7 = 1253676542;
            public const int C2_S1_Morgan_8 = 476834395;
            public const int C2_S1_Watson_9 = 1253676544;
            public const int C2_S1_Desc_10 = 470839535;
            public const int C2_S1_Watson_11 = 209267001;
            public const int C2_S1_Watson_12 = 209267002;
            public const int C2_S2_Bearcules_1 = -2068089911;
            public const int C2_S2_Cleo_2 = 72860675;
            public const int C2_S2_Bearcules_3 = -2068089909;
            public const int C2_S2_Cleo_4 = 72860677;
            public const int C2_S2_Bearcules_5 = -2068089907;
            public const int C2_S2_Cleo_6 = 72860679;
            public const int C2_S2_Cleo_7 = 72860680;
            public const int C2_S3_Morgan_1 = 83807378;
            public const int C2_S3_Cleo_2 = 1815671010;
            public const int C2_S3_Watson_3 = 860649528;
            public const int C2_S3_Cleo_4 = 1815671012;
            public const int C2_S3_Bearcules_5 = 1933474382;
            public const int C2_S4_Cleo_1 = -736485952;
            public const int C2_S4_Bearcules_2 = 1640071372;
            public const int C2_S4_Desc_3 = -713915904;
            public const int C2_S4_Watson_4 = 664136024;
            public const int C2_S4_Bearcules_5 = 1640071375;
            public const int C2_S4_Watson_6 = 664136026;
            public const int C2_S4_Bearcules_7 = 1640071377;
            public const int C2_S4_Bearcules_8 = 1640071378;
            public const int C2_S5_Watson_1 = 467622516;
            public const int C2_S5_Watson_2 = 467622517;
            public const int C2_S5_Watson_3 = 467622518;
            public const int C2_S5_Watson_4 = 467622519;
            public const int C2_S5_Bearcules_5 = 1346668368;
            public const int C2_S5_Morgan_6 = -309219627;
            public const int C2_S5_Cleo_7 = 1006324389;
            public const int C2_S5_Morgan_8 = -309219625;
            public const int C2_S6_Morgan_1 = -505733137;
            public const int C2_S6_Cleo_2 = -1545832577;
            public const int C2_S6_Bearcules_3 = 1053265359;
            public const int C2_S6_Krodor_4 = -1417079859;
            public const int C2_S6_Bearcules_5 = 1053265361;
            public const int C2_S6_Krodor_6 = -1417079857;
            public const int C2_S6_Morgan_7 = -505733131;
            public const int C2_S6_Krodor_8 = -1417079855;
            public const int C2_S6_Cleo_9 = -1545832570;
            public const int C3_S1_Krodor_1 = -727915344;
            public const int C3_S1_Krodor_2 = -727915343;
            /// <summary>
            /// C3_S1 alternates Krodor and Winston. Krodor's steps 1, 2, 4, 5 and 7 lie on one run
            /// starting at -727915344, and Winston's steps 3, 6 and 8 on another starting at
            /// -264102383.
            /// </summary>
            public const int C3_S1_Winston_3 = -264102383;
            public const int C3_S1_Krodor_4 = -727915341;
            public const int C3_S1_Krodor_5 = -727915340;
            public const int C3_S1_Winston_6 = -264102380;
            public const int C3_S1_Krodor_7 = -727915338;
            public const int C3_S1_Winston_8 = -264102378;
            public const int C3_S2_Bearcules_1 = 1716343208;
            public const int C3_S2_Cleo_2 = -1724090684;
            public const int C3_S2_Bearcules_3 = 1716343210;
            public const int C3_S2_Cleo_4 = -1724090682;
            public const int C3_S2_Desc_5 = -1701520635;
            public const int C3_S2_Cleo_6 = -1724090680;
            public const int C3_S2_Bearcules_7 = 1716343214;
            public const int C3_S2_Cleo_8 = -1724090678;
            public const int C3_S3_Morgan_1 = -209595629;
            public const int C3_S3_Cleo_2 = 18719651;
            public const int C3_S3_Morgan_3 = -209595627;
            public const int C3_S3_Cleo_4 = 18719653;
            public const int C3_S3_Morgan_5 = -209595625;
            public const int C3_S3_Cleo_6 = 18719655;
            public const int C3_S3_Morgan_7 = -209595623;
            public const int C3_S3_Cleo_8 = 18719657;
            public const int C3_S3_Decs_9 = 40828424;
            public const int C3_S3_Morgan_10 = 2092470141;
            public const int C3_S3_Cleo_11 = 580309199;
            public const int C3_S4_Bearcules_1 = 1129537194;
            public const int C3_S4_Cleo_2 = 1761529986;
            public const int C3_S4_Bearcules_3 = 1129537196;
            public const int C3_S4_Cleo_4 = 1761529988;
            public const int C3_S4_Bearcules_5 = 1129537198;
            public const int C3_S4_Cleo_6 = 1761529990;
            public const int C3_S4_Cleo_7 = 1761529991;
            public const int C3_S4_Decs_8 = 1783638758;
            public const int C3_S4_Bearcules_9 = 1129537202;
            public const int C3_S4_Decs_10 = -541773519;
            public const int C3_S4_Cleo_11 = -1227145264;
            public const int C3_S5_Morgan_1 = -602622639;
            public const int C3_S5_Krodor_2 = -1513969363;
            public const int C3_S5_Morgan_3 = -602622637;
            public const int C3_S5_Krodor_4 = -1513969361;
            public const int C3_S5_Morgan_5 = -602622635;
            public const int C3_S5_Watson_6 = 174219514;
            public const int C3_S5_Morgan_7 = -602622633;
            public const int C3_S5_Desc_8 = -768056923;
            public const int C3_S5_Morgan_9 = -602622631;
            public const int C3_S6_Morgan_1 = -799136144;
            public const int C3_S6_Watson_2 = -22293995;
            public const int C3_S6_Morgan_3 = -799136142;
            public const int C3_S6_Krodor_4 = -1710482866;
            public const int C3_S6_Desc_5 = 974753409;
            public const int C3_S6_Desc_6 = 974753410;
            public const int C3_S6_Krodor_7 = -1710482863;
            public const int C3_S6_Cleo_8 = 952183366;
            public const int C3_S6_Desc_9 = 974753413;
            public const int C3_S6_Watson_10 = -691113828;
            /// <summary>
            /// C3_S7 has five Desc steps in a row, -1577403556 to -1577403552, one apart. C4_S9
            /// later has three, 111265755 to 111265757.
            /// </summary>
            public const int C3_S7_Desc_1 = -1577403556;
            public const int C3_S7_Desc_2 = -1577403555;
            public const int C3_S7_Desc_3 = -1577403554;
            public const int C3_S7_Desc_4 = -1577403553;
            public const int C3_S7_Desc_5 = -1577403552;
            public const int C3_S8_Bearcules_1 = -44074834;
            public const int C3_S8_Cleo_2 = 142836734;
            public const int C3_S8_Bearcules_3 = -44074832;
            public const int C3_S8_Cleo_4 = 142836736;
            public const int C3_S8_Bearcules_5 = -44074830;
            public const int C4_S1_Cleo_1 = -968885083;
            public const int C4_S1_Alfred_2 = 1750315561;
            public const int C4_S1_Bearcules_3 = 1499212040;
            public const int C4_S1_Alfred_4 = 1750315563;
            public const int C4_S1_Bearcules_5 = 1499212042;
            public const int C4_S1_Desc_6 = -946315032;
            public const int C4_S1_Bearcules_7 = 1499212044;
            public const int C4_S1_Cleo_8 = -968885076;
            public const int C4_S1_Bearcules_9 = 1499212046;
            public const int C4_S1_Cleo_10 = 29333547;
            public const int C4_S1_Bearcules_11 = -769067029;
            public const int C4_S1_Cleo_12 = 29333549;
            public const int C4_S2_Tom_1 = -97785627;
            public const int C4_S2_Tom_2 = -97785626;
            public const int C4_S2_Cleo_3 = 773925254;
            public const int C4_S2_Tom_4 = -97785624;
            public const int C4_S2_Cleo_5 = 773925256;
            public const int C4_S2_Tom_6 = -97785622;
            public const int C4_S2_Cleo_7 = 773925258;
            public const int C4_S3_Cleo_1 = -1778231709;
            public const int C4_S3_Tom_2 = 789718055;
            public const int C4_S3_Cleo_3 = -1778231707;
            public const int C4_S3_Tom_4 = 789718057;
            public const int C4_S3_Cleo_5 = -1778231705;
            public const int C4_S4_Bearcules_1 = 619003017;
            public const int C4_S4_Alfred_2 = 1160775046;
            public const int C4_S4_Bearcules_3 = 619003019;
            public const int C4_S4_Alfred_4 = 1160775048;
            public const int C4_S4_Bearcules_5 = 619003021;
            public const int C4_S5_Morgan_1 = -896025646;
            public const int C4_S5_Cleo_2 = 1707388962;
            public const int C4_S5_Morgan_3 = -896025644;
            public const int C4_S5_Cleo_4 = 1707388964;
            public const int C4_S5_Morgan_5 = -896025642;
            public const int C4_S5_Cleo_6 = 1707388966;
            public const int C4_S5_Morgan_7 = -896025640;
            public const int C4_S6_Krodor_1 = -2003885876;
            public const int C4_S6_Desc_2 = -822197953;
            public const int C4_S6_Krodor_3 = -2003885874;
            public const int C4_S6_Watson_4 = -315697000;
            public const int C4_S6_Bearcules_5 = 32197007;
            public const int C4_S6_Krodor_6 = -2003885871;
            public const int C4_S6_Bearcules_7 = 32197009;
            public const int C4_S6_Krodor_8 = -2003885869;
            public const int C4_S7_Alfred_1 = 571234530;
            public const int C4_S7_Morgan_2 = -1289052655;
            public const int C4_S7_Bearcules_3 = -261206002;
            public const int C4_S7_Cleo_4 = 898042338;
            public const int C4_S7_Tom_5 = 44765486;
            public const int C4_S7_Tom_6 = 44765487;
            public const int C4_S7_Desc_7 = 920612387;
            public const int C4_S7_Polly_8 = 814443769;
            public const int C4_S7_Cleo_9 = 898042343;
            public const int C4_S7_Lionel_10 = 471095233;
            public const int C4_S7_Polly_11 = -522047105;
            public const int C4_S8_Morgan_1 = -1485566161;
            public const int C4_S8_Watson_2 = -708724012;
            public const int C4_S8_Morgan_3 = -1485566159;
            public const int C4_S8_Morgan_4 = -1485566158;
            public const int C4_S8_Desc_5 = -1631544576;
            public const int C4_S8_Morgan_6 = -1485566156;
            /// <summary>
            /// In C4_S8 the Desc steps 5 and 8 (-1631544576 and -1631544573) are three apart,
            /// matching their step numbers, while the Morgan, Bearcules, Watson and Cleo steps in
            /// between sit on their own runs.
            /// </summary>
            public const int C4_S8_Bearcules_7 = -554609005;
            public const int C4_S8_Desc_8 = -1631544573;
            public const int C4_S8_Bearcules_9 = -554609003;
            public const int C4_S8_Cleo_10 = 262054194;
            public const int C4_S9_Desc_1 = 111265755;
            public const int C4_S9_Desc_2 = 111265756;
            public const int C4_S9_Desc_3 = 111265757;
            public const int C5_S1_Jade_1 = 1719336779;
            public const int C5_S1_Krodor_2 = -1314721357;
            public const int C5_S1_Jade_3 = 1719336781;
            public const int C5_S1_Morgan_4 = -403374630;
            public const int C5_S1_Jade_5 = 1719336783;
            public const int C5_S2_Alfred_1 = 1260399048;
            public const int C5_S2_Morgan_2 = -599888137;
            public const int C5_S2_Desc_3 = -1000456059;
            public const int C5_S2_Morgan_4 = -599888135;
            public const int C5_S2_Watson_5 = 176954014;
            public const int C5_S2_Morgan_6 = -599888133;
            public const int C5_S2_Watson_7 = 176954016;
            public const int C5_S3_Krodor_1 = -1707748368;
            public const int C5_S3_Jade_2 = 909990154;
            public const int C5_S3_Krodor_3 = -1707748366;
            public const int C5_S3_Jade_4 = 909990156;
            public const int C5_S3_Krodor_5 = -1707748364;
            public const int C5_S3_Krodor_6 = -1707748363;
            public const int C5_S4_Watson_1 = -216073000;
            public const int C5_S4_Jade_2 = -1642166807;
            public const int C5_S4_Morgan_3 = -992915146;
            public const int C5_S4_Jade_4 = -1642166805;
            public const int C5_S4_Watson_5 = -216072996;
            public const int C5_S4_Jade_6 = -1642166803;
            public const int C5_S4_Jade_7 = -1642166802;
            public const int C5_S5_Desc_1 = -66992352;
            public const int C5_S5_Lionel_2 = 253367955;
            public const int C5_S5_Polly_3 = 263468113;
            public const int C5_S5_Lionel_4 = 253367957;
            public const int C5_S5_Polly_5 = 263468115;
            public const int C5_S5_Lionel_6 = 253367959;
            public const int C5_S5_Polly_7 = 263468117;
            public const int C5_S5_Desc_8 = -66992345;
            public const int C5_S5_Lionel_9 = 253367962;
            public const int C5_S6_Bearcules_1 = -478337174;
            public const int C5_S6_Cleo_2 = 1653247938;
            public const int C5_S6_Bearcules_3 = -478337172;
            public const int C5_S6_Cleo_4 = 1653247940;
            public const int C5_S6_Bearcules_5 = -478337170;
            public const int C5_S6_Bearcules_6 = -478337169;
            public const int C5_S6_Desc_7 = 1675817989;
            public const int C5_S7_Morgan_1 = -1582455663;
            public const int C5_S7_Watson_2 = -805613514;
            public const int C5_S7_Morgan_3 = -1582455661;
            public const int C5_S7_Watson_4 = -805613512;
            public const int C5_S7_Watson_5 = -805613511;
            public const int C5_S8_Pandiego_1 = -2070163817;
            public const int C5_S8_Bearcules_2 = -1065143187;
            public const int C5_S8_Pandiego_3 = -2070163815;
            public const int C5_S8_Cleo_4 = 843901314;
            public const int C5_S8_Pandiego_5 = -2070163813;
            public const int C5_S8_Bearcules_6 = -1065143183;
            public const int C5_S8_Pandiego_7 = -2070163811;
            public const int C5_S8_Cleo_8 = 843901318;
            public const int C5_S8_Pandiego_9 = -2070163809;
            public const int C5_S8_Bearcules_10 = 1340299588;
            public const int C5_S9_Jade_1 = -1518049725;
            public const int C5_S9_Morgan_2 = -1975482672;
            public const int C5_S9_Desc_3 = -1685685602;
            public const int C5_S9_Desc_4 = -1685685601;
            public const int C5_S9_Krodor_5 = 1408137902;
            public const int C5_S9_Pandiego_6 = -1941081093;
            public const int C5_S9_Morgan_7 = -1975482667;
            public const int C5_S9_Jade_8 = -1518049718;
            public const int C5_S9_Pandiego_9 = -1941081090;
            public const int C5_S9_Jade_10 = 185098829;
            public const int C5_S9_Desc_11 = -716646123;
            public const int C5_S9_Pandiego_12 = -43971844;
            public const int C5_S9_Jade_13 = 185098832;
            /// <summary>
            /// C5_S10 runs up to Pandiego_10 and Bearcules_12. Pandiego_9 is 632830034 but
            /// Pandiego_10 is -1857105626, so the one-apart rule stops at the two-digit step, as in
            /// the other scenes.
            /// </summary>
            public const int C5_S10_Pandiego_1 = 632830026;
            public const int C5_S10_Jade_2 = -2046397288;
            public const int C5_S10_Pandiego_3 = 632830028;
            public const int C5_S10_Jade_4 = -2046397286;
            public const int C5_S10_Jade_5 = -2046397285;
            public const int C5_S10_Pandiego_6 = 632830031;
            public const int C5_S10_Pandiego_7 = 632830032;
            public const int C5_S10_Cleo_8 = 2058364089;
            public const int C5_S10_Pandiego_9 = 632830034;
            public const int C5_S10_Pandiego_10 = -1857105626;
            public const int C5_S10_Cleo_11 = -615222849;
            public const int C5_S10_Bearcules_12 = 462168633;
            /// <summary>
            /// The Collect1, Collect2 and Collect3 families each have a Prologue followed by
            /// numbered scenes, with the same speaker-and-step layout as the chapter keys. For
            /// example, Collect1_Prologue_Watson_1 to _3 run -800445817 to -800445815. These are a
            /// separate name family from the Collection2_ keys further down.
            /// </summary>
            public const int Collect1_Prologue_Watson_1 = -800445817;
            public const int Collect1_Prologue_Watson_2 = -800445816;
            public const int Collect1_Prologue_Watson_3 = -800445815;
            public const int Collect1_Morgan_1 = 1161478529;
            public const int Collect1_Morgan_2 = 1161478530;
            public const int Collect1_Morgan_3 = 1161478531;
            public const int Collect1_Morgan_4 = 1161478532;
            public const int Collect1_S1_Watson_1 = 811385936;
            public const int Collect1_S1_Watson_2 = 811385937;
            public const int Collect1_S1_Watson_3 = 811385938;
            public const int Collect1_S1_Watson_4 = 811385939;
            public const int Collect1_S1_Desc_5 = -1969627203;
            public const int Collect1_S1_Watson_6 = 811385941;
            public const int Collect1_S2_Watson_1 = 614872431;
            public const int Collect1_S2_Morgan_2 = -161969716;
            public const int Collect1_S2_Morgan_3 = -161969715;
            public const int Collect1_S3_Morgan_1 = -358483222;
            public const int Collect1_S3_Desc_2 = 1515993464;
            public const int Collect1_S3_Willow_3 = -1307035422;
            public const int Collect1_S3_Desc_4 = 1515993466;
            public const int Collect1_S3_Morgan_5 = -358483218;
            public const int Collect1_S3_Morgan_6 = -358483217;
            public const int Collect1_S4_Morgan_1 = -554996727;
            public const int Collect1_S4_Desc_2 = -1036163497;
            public const int Collect1_S4_Willow_3 = -1503548927;
            public const int Collect1_S4_Watson_4 = 221845424;
            public const int Collect1_S4_Watson_5 = 221845425;
            public const int Collect1_S4_Willow_6 = -1503548924;
            public const int Collect1_S4_Willow_7 = -1503548923;
            public const int Collect1_S4_Watson_8 = 221845428;
            public const int Collect2_Prologue_Krodor_1 = 961860735;
            public const int Collect2_Prologue_Bearcules_2 = 817239289;
            public const int Collect2_Prologue_Krodor_3 = 961860737;
            public const int Collect2_Prologue_Bearcules_4 = 817239291;
            public const int Collect2_Prologue_Bearcules_5 = 817239292;
            public const int Collect2_S1_Bearcules_1 = -1604821553;
            public const int Collect2_S1_Bearcules_2 = -1604821552;
            public const int Collect2_S1_Krodor_3 = -1170205942;
            public const int Collect2_S1_Bearcules_4 = -1604821550;
            public const int Collect2_S2_Bearcules_1 = -1898224560;
            public const int Collect2_S2_Krodor_2 = -1366719448;
            public const int Collect2_S2_Desc_3 = -2023768229;
            public const int Collect2_S2_Krodor_4 = -1366719446;
            public const int Collect2_S2_Bearcules_5 = -1898224556;
            public const int Collect2_S2_Krodor_6 = -1366719444;
            public const int Collect2_S2_Krodor_7 = -1366719443;
            public const int Collect2_S3_Desc_1 = -280957896;
            public const int Collect2_S3_Desc_2 = -280957895;
            public const int Collect2_S3_Krodor_3 = -1563232952;
            public const int Collect2_S3_Krodor_4 = -1563232951;
            public const int Collect2_S4_Krodor_1 = -1759746459;
            public const int Collect2_S4_Krodor_2 = -1759746458;
            public const int Collect2_S4_Desc_3 = 1461852441;
            public const int Collect2_S4_Eno_4 = 1433817479;
            public const int Collect2_S4_Krodor_5 = -1759746455;
            public const int Collect2_S4_Eno_6 = 1433817481;
            public const int Collect2_S4_Krodor_7 = -1759746453;
            public const int Collect2_S4_Eno_8 = 1433817483;
            public const int Collect3_Prologue_Morgan_1 = 1028735589;
            public const int Collect3_Prologue_Morgan_2 = 1028735590;
            public const int Collect3_Prologue_Morgan_3 = 1028735591;
            public const int Collect3_S1_Morgan_1 = -552262226;
            public const int Collect3_S1_Cleo_2 = -1291132674;
            public const int Collect3_S1_Cleo_3 = -1291132673;
            public const int Collect3_S1_Morgan_4 = -552262223;
            public const int Collect3_S1_Morgan_5 = -552262222;
            public const int Collect3_S2_Morgan_1 = -748775731;
            public const int Collect3_S2_Cleo_2 = 451677661;
            public const int Collect3_S2_Morgan_3 = -748775729;
            public const int Collect3_S2_Morgan_4 = -748775728;
            public const int Collect3_S2_Morgan_5 = -748775727;
            public const int Collect3_S3_Morgan_1 = -945289236;
            public const int Collect3_S3_Morgan_2 = -945289235;
            public const int Collect3_S3_Morgan_3 = -945289234;
            public const int Collect3_S4_Morgan_1 = -1141802741;
            public const int Collect3_S4_Cleo_2 = -357668965;
            public const int Collect3_S4_Morgan_3 = -1141802739;
            public const int Collect3_S4_Cleo_4 = -357668963;
            public const int Collect3_S4_Morgan_5 = -1141802737;
            public const int Collect3_S4_Cleo_6 = -357668961;
            public const int Collect3_S4_Cleo_7 = -357668960;
            public const int Collect3_S4_Morgan_8 = -1141802734;
            /// <summary>
            /// Mission_Bearcules_1 and _2 are a pair one apart (-1295544122 and -1295544121),
            /// separate from every Mission_Context key.
            /// </summary>
            public const int Mission_Bearcules_1 = -1295544122;
            public const int Mission_Bearcules_2 = -1295544121;
            /// <summary>
            /// Collection2_ keys differ from the Collect2_ family above despite the similar prefix.
            /// Collection2_Toast sits between Morgan_1 and Morgan_2 and has no step number, and
            /// Morgan_1 and Morgan_2 still differ by one (1379608142 and 1379608143).
            /// </summary>
            public const int Collection2_Watson_1 = -2138517006;
            public const int Collection2_Watson_2 = -2138517005;
            public const int Collection2_Watson_3 = -2138517004;
            public const int Collection2_Morgan_1 = 1379608142;
            public const int Collection2_Toast = -1588889777;
            public const int Collection2_Morgan_2 = 1379608143;
            public const int Character_Watson_1 = -1285561603;
            public const int Character_Cleo_1 = -1578737304;
            public const int Character_Watson_2 = -1285561602;
            public const int Character_Watson_3 = -1285561601;
            /// <summary>
            /// The twelve Story_Opening_ keys have descriptive suffixes instead of step numbers,
            /// and their values are unrelated, so any ordering among them has to be written out by
            /// name.
            /// </summary>
            public const int Story_Opening_Temple = 82322699;
            public const int Story_Opening_Later_Evening_Temple = 1126250101;
            public const int Story_Opening_Near_Temple = -1704173978;
            public const int Story_Opening_Group_Handling_Out = 1751508594;
            public const int Story_Opening_Krodor_Getting_Know = -1705746744;
            public const int Story_Opening_Bearcules_Cleo_Gathering_Food = -1288703335;
            public const int Story_Opening_Corner_Jungle_Forest = 1449162163;
            public const int Story_Opening_The_Next_Day_Near_Temple = -1766828255;
            public const int Story_Opening_Happy_Couple = -234594211;
            public const int Story_Opening_New_Guest = 2068805851;
            public const int Story_Opening_Search_Bearcules = 87733883;
            public const int Story_Opening_First_Date = 58810811;
		}
		/// <summary>
		/// Keys under the Store_Context path, in several families. Gem packs come in six sizes and
		/// shell packs in three. There are thirteen character keys, each with a _desc partner, plus
		/// tab, badge, ad and bundle keys. character_hoff and character_hoff_desc sit at the end of
		/// the group rather than beside the other characters, and they are found by name, not by
		/// position.
		/// </summary>
		public class Store_Context
		{
			public const int not_enough_currency = 26154589;
            /// <summary>
            /// The six gem pack keys are pile, bag, box, pouch, barrel and chest, in no numeric
            /// order. Mapping a product to its label needs an explicit table.
            /// </summary>
            public const int pile_of_gems = 1168491702;
            public const int bag_of_gems = 628993534;
            public const int box_of_gems = 1510816961;
            public const int pouch_of_gems = -1868348943;
            public const int barrel_of_gems = -722487958;
            public const int chest_of_gems = 664895927;
            /// <summary>
            /// Three watch-ad keys exist: watch_ads (-1001026999), watch_ads_reel (-1483567536) and
            /// watch_ads_shells (252143353), later in the group. Each is a separate member.
            /// </summary>
            public const int watch_ads = -1001026999;
            public const int watch_ads_reel = -1483567536;
            public const int disable_ads = 258413986;
            public const int premium_bonus_chest = -852812094;
            public const int premium_bonus_chest_desc = 932020718;
            /// <summary>
            /// Each character key has a _desc partner with an unrelated value; character_bearcules
            /// is -688078489 and character_bearcules_desc is 855686761. Adding a character takes
            /// both members. These are separate from the AI_Context name keys.
            /// </summary>
            public const int character_bearcules = -688078489;
            public const int character_krodor = 2035410188;
            public const int character_cleo = 989582016;
            public const int character_morgan = 2089989745;
            public const int character_tom = -2046271547;
            public const int character_polly = 624373325;
            public const int character_eno = -2046285991;
            public const int character_jade = 989779941;
            public const int character_lionel = 2055736944;
            public const int character_alfred = 1743322563;
            public const int character_watson = -1931543787;
            public const int character_pandiego = -288289704;
            public const int character_bearcules_desc = 855686761;
            public const int character_krodor_desc = -1862723100;
            public const int character_cleo_desc = 279157936;
            public const int character_morgan_desc = -420716641;
            public const int character_tom_desc = 1894738635;
            public const int character_polly_desc = -1931185853;
            public const int character_eno_desc = 692142007;
            public const int character_jade_desc = 1642006187;
            public const int character_lionel_desc = -2099695872;
            public const int character_alfred_desc = 1431821197;
            public const int character_watson_desc = 1199923579;
            public const int character_pandiego_desc = -1047879144;
            public const int most_popular = 1328118900;
            public const int best_deal = 568118000;
            /// <summary>
            /// Four tab keys exist: tab_gems, tab_opponents and tab_special here, and tab_shells
            /// further down. empty_tab is one shared key for a tab with nothing in it.
            /// </summary>
            public const int tab_gems = 1978885957;
            public const int tab_opponents = 968933141;
            public const int tab_special = -1657257768;
            public const int title_free_gems = -1964137959;
            public const int desc_watch_ad_and_earn_free_gem = -666853850;
            public const int sale_50_off = -1196438644;
            public const int empty_tab = -2140331348;
            public const int starter_bundle = -1447125303;
            public const int starter_bundle_desc = -1222906297;
            public const int character_hoff = 989733876;
            public const int pile_of_shells = -2014827147;
            public const int box_of_shells = 542232256;
            public const int chest_of_shells = -639062474;
            public const int tab_shells = -615028668;
            public const int watch_ads_shells = 252143353;
            public const int character_hoff_desc = 1395125244;
		}
		/// <summary>
		/// Four keys under the Collections_Context path. completed here is -2097901345, distinct
		/// from StarMap_Context.completed (-1416587939), so the class prefix decides which number a
		/// caller gets.
		/// </summary>
		public class Collections_Context
		{
			public const int collections_title = -1112855102;
            public const int inventory_title = 869893449;
            public const int autofill = -1077008738;
            public const int completed = -2097901345;
		}
		/// <summary>
		/// Keys under the GameItem_Context path. There are card backs, the ad-removal item,
		/// currencies, crafting items and trophies. Most items pair a base key with a _plural key,
		/// found by name suffix and not by position; the listing is roughly alphabetical, so a pair
		/// is not always adjacent. Trophies and card backs have no plural members.
		/// </summary>
		public class GameItem_Context
		{
			/// <summary>
			/// default_card_back_1 and _2 differ by one (-2065801002 and -2065801001). The named
			/// card backs that follow have unrelated values.
			/// </summary>
			public const int default_card_back_1 = -2065801002;
            public const int default_card_back_2 = -2065801001;
            public const int red_common_card_back = -286748;
            public const int blue_common_card_back = -272535405;
            public const int enos_epic_card_back = -1157154534;
            public const int pollys_epic_card_back = 1363746254;
            public const int celestial_rare_card_back = 1356049716;
            public const int jungle_rare_card_back = -1224907513;
            public const int temple_rare_card_back = -699390089;
            public const int wild_rare_card_back = 507323738;
            public const int royal_epic_card_back = 1123424968;
            public const int animal_epic_card_back = 1297727627;
            public const int remove_advertise = 1422256832;
            public const int remove_advertise_desc = 2036892848;
            /// <summary>
            /// star, gem and their plurals here are separate from the Mission_Context unit words
            /// type_star, type_stars, type_gem and type_gems, which have other numbers.
            /// </summary>
            public const int star = -872159002;
            public const int star_plural = 105708797;
            public const int gem = 1080232507;
            public const int gem_plural = 1033544200;
            public const int ancient_key = -1870634172;
            public const int ancient_key_plural = -228475681;
            public const int bass_drum = -608899342;
            public const int bass_drum_plural = 1125601649;
            public const int battery = -665595143;
            public const int battery_plural = -606591094;
            public const int black_ink = 2139806098;
            public const int black_ink_plural = 1432498897;
            public const int blue_flask = -451019934;
            public const int blue_flask_plural = -2111019263;
            public const int blue_gemstone = -1507971929;
            public const int blue_gemstone_plural = -1166791140;
            public const int blue_mystic_glyph = -274914427;
            public const int blue_mystic_glyph_plural = -577150594;
            public const int blue_spot_light = 1246628234;
            public const int blue_spot_light_plural = 1923062745;
            public const int book_cover = 1877017205;
            public const int book_cover_plural = -1007037298;
            public const int bookmark = 230301130;
            public const int bookmark_plural = -847233127;
            public const int cloth = -1282126330;
            public const int cloth_plural = 1335268317;
            public const int club_card = 862956261;
            public const int club_card_plural = -1130246626;
            public const int crucible = 504923555;
            public const int crucible_plural = -565247584;
            public const int cymbal = -1079281782;
            public const int cymbal_plural = 1810525657;
            /// <summary>
            /// dard_gear (-1245705653) and dark_gear (-1045301596) are two distinct keys, each with
            /// its own plural. Writing one in place of the other compiles and selects a different
            /// number.
            /// </summary>
            public const int dard_gear = -1245705653;
            public const int dard_gear_plural = -206540808;
            public const int dark_gear = -1045301596;
            public const int dark_gear_plural = 2034605439;
            public const int diamond_card = 170055087;
            public const int diamond_card_plural = 1872284692;
            public const int electronic_circuitboard = -750860692;
            public const int electronic_circuitboard_plural = 225246391;
            public const int empty_salad_bowl = -1842026586;
            public const int empty_salad_bowl_plural = 1032054333;
            /// <summary>
            /// Alphabetical order puts enos_journal_page and its plural between enos_journal and
            /// enos_journal_plural. The plural of enos_journal is the member named
            /// enos_journal_plural, not the next line.
            /// </summary>
            public const int enos_journal = -1841210407;
            public const int enos_journal_page = 1863991093;
            public const int enos_journal_page_plural = -1845051442;
            public const int enos_journal_plural = 304669354;
            public const int feather = -1313575537;
            public const int feather_plural = 157718580;
            /// <summary>
            /// feather and feathers are separate items, each with its own plural: feather_plural
            /// and feathers_plural. That makes four distinct keys with unrelated values.
            /// </summary>
            public const int feathers = -2066135868;
            public const int feathers_plural = -1005573281;
            public const int gear = -872530909;
            public const int gear_plural = -1152976096;
            public const int glass_arm = -2137051899;
            public const int glass_arm_plural = 1635887102;
            public const int glass_front = -707884398;
            public const int glass_front_plural = -1379573295;
            public const int goggle_frames = -1742958768;
            public const int goggle_frames_plural = -175494317;
            public const int green_flask = 700867235;
            public const int green_flask_plural = 700351648;
            public const int green_gemstone = 1868952006;
            public const int green_gemstone_plural = 521746461;
            public const int green_lettuce = 70787566;
            public const int green_lettuce_plural = 1302334197;
            public const int green_spot_light = -524746007;
            public const int green_spot_light_plural = 1110059418;
            public const int green_stardust = 1390548820;
            public const int green_stardust_plural = -1031776561;
            public const int headphones = 1536817721;
            public const int headphones_plural = -2081204150;
            public const int heart_card = 1182802685;
            public const int heart_card_plural = 1639353094;
            public const int herbs = -1277714926;
            public const int herbs_plural = 1250385489;
            public const int mysterious_book = 115480502;
            public const int mysterious_book_plural = 1387496493;
            public const int mystical_glyph_page = 2053151163;
            public const int mystical_glyph_page_plural = -173759864;
            public const int oil = 1080240318;
            public const int oil_plural = -921257435;
            /// <summary>
            /// page_eno_journal (-670916670) is a different key from enos_journal_page
            /// (1863991093), and page_mystic_glyph is different from mystical_glyph_page. Each has
            /// its own plural.
            /// </summary>
            public const int page_eno_journal = -670916670;
            public const int page_eno_journal_plural = 2079856289;
            public const int page_mystic_glyph = -1113395344;
            public const int page_mystic_glyph_plural = 440231731;
            public const int page_spell = 882508556;
            public const int page_spell_plural = 854739991;
            public const int piece_of_hide = -1579958715;
            public const int piece_of_hide_plural = -1065144642;
            public const int pink_mystic_glyph = -1973125143;
            public const int pink_mystic_glyph_plural = 1695026330;
            public const int red_flask = -2075642703;
            public const int red_flask_plural = -1858279726;
            public const int red_gemstone = -658424584;
            public const int red_gemstone_plural = -880914261;
            public const int red_ink = 748680228;
            public const int red_ink_plural = -744001537;
            public const int red_lettuce = -980572036;
            public const int red_lettuce_plural = -821122905;
            public const int red_spot_light = 1617840539;
            public const int red_spot_light_plural = 1772836520;
            public const int shades = -637270662;
            public const int shades_plural = -412921367;
            public const int skull = -1267374263;
            public const int skull_plural = -320464582;
            public const int spade_card = 644404606;
            public const int spade_card_plural = 913913189;
            /// <summary>
            /// speaker_cabinet and its plural come between speaker and speaker_plural, so a plural
            /// cannot be found by reading the next member.
            /// </summary>
            public const int speaker = 1952089323;
            public const int speaker_cabinet = -1961004284;
            public const int speaker_cabinet_plural = 1470592287;
            public const int speaker_plural = -1342914216;
            public const int spell_book_page = -2140443462;
            public const int spell_book_page_plural = 544555689;
            public const int stage_lighting_frame = 1993973871;
            public const int stage_lighting_frame_plural = 7104852;
            public const int story_book_page = 382191687;
            public const int story_book_page_plural = 747781756;
            public const int tom_drum = 1467523847;
            public const int tom_drum_plural = 1861864380;
            public const int torch = -1266334744;
            public const int torch_plural = -1788765253;
            public const int transistor = 1823589849;
            public const int transistor_plural = -699582294;
            public const int tripod = -599156146;
            public const int tripod_plural = -236427627;
            /// <summary>
            /// Trophy keys have no plural forms. Several names are close but distinct.
            /// trophy_celestial_rare_card_back (1540628667) and trophy_colestial_card_back
            /// (-1751065270) are different members, and so are trophy_sleeping_spell (-88983697)
            /// and trophy_spleeping_spell (669097327).
            /// </summary>
            public const int trophy_ancient_key = -1312309155;
            public const int trophy_bowl_of_salad = -572117349;
            public const int trophy_cat_bed = 844908317;
            public const int trophy_celestial_rare_card_back = 1540628667;
            public const int trophy_colestial_card_back = -1751065270;
            public const int trophy_pollys_epic_card_back = 1695920039;
            public const int trophy_jungle_rare_card_back = -892733728;
            public const int trophy_wild_rare_card_back = 1602640243;
            public const int trophy_drum_kit = 114332888;
            public const int trophy_enos_epic_card_back = -61838029;
            public const int trophy_gold_mystery_chest = -1101402435;
            public const int trophy_golden_collar = 610527960;
            public const int trophy_milk_carton = -1676836440;
            public const int trophy_mysterious_book = 1284718671;
            public const int trophy_mysterious_chest = 1172278875;
            public const int trophy_mystical_enchantment = 586766181;
            public const int trophy_pandiego = 1437103366;
            public const int trophy_reading_glasses = 329510908;
            public const int trophy_scratching_post = 1556353372;
            public const int trophy_silver_mystery_chest = -1737169942;
            public const int trophy_sleeping_spell = -88983697;
            public const int trophy_speakers = -1757119889;
            public const int trophy_spirit_goggles = 411007199;
            public const int trophy_spleeping_spell = 669097327;
            public const int trophy_stage_lights = 1465205529;
            public const int trophy_story_book = -759231666;
            public const int trophy_summoning_spell = -1516054449;
            public const int trophy_teleporter = 557753459;
            public const int vinegar = 127655898;
            public const int vinegar_plural = 1184041865;
            public const int vinyl_record = -1230502954;
            public const int vinyl_record_plural = -590236659;
            public const int white_gemstone = 2109497184;
            public const int white_gemstone_plural = -1047320253;
            public const int wire = -872049895;
            public const int wire_plural = 1825833834;
            public const int wood_plank = 139538916;
            public const int wood_plank_plural = 795425343;
            public const int yellow_lens = 2090822869;
            public const int yellow_lens_plural = -1233060306;
            public const int yellow_mystic_glyph = 1694899883;
            public const int yellow_mystic_glyph_plural = 899461016;
            public const int yellow_stardust = -312815525;
            public const int yellow_stardust_plural = -2120370200;
            /// <summary>
            /// summer_common_card_back has no plural, like the other card backs. shell and
            /// shell_plural are the currency item pair that matches the shell packs in
            /// Store_Context.
            /// </summary>
            public const int summer_common_card_back = 70781662;
            public const int shell = -1267479012;
            public const int shell_plural = -375329017;
		}
		/// <summary>
		/// Six keys, Event_Text_1 to Event_Text_6, from 391014063 to 391014068, one apart. Text n
		/// is Event_Text_1 + (n - 1) for n from 1 to 6; for example, n = 6 gives 391014063 + 5 =
		/// 391014068, which matches Event_Text_6.
		/// </summary>
		public class FMV_Context
		{
			public const int Event_Text_1 = 391014063;
            public const int Event_Text_2 = 391014064;
            public const int Event_Text_3 = 391014065;
            public const int Event_Text_4 = 391014066;
            public const int Event_Text_5 = 391014067;
            public const int Event_Text_6 = 391014068;
		}		
	}
}
