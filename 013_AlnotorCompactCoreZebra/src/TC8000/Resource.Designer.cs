#pragma warning disable 1591

namespace Alnotor.Compact.Core.Zebra.TC8000 {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public Resource() {
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f010012
			public static int actionBarDivider = 2130771986;

			// aapt resource value: 0x7f010013
			public static int actionBarItemBackground = 2130771987;

			// aapt resource value: 0x7f010011
			public static int actionBarSize = 2130771985;

			// aapt resource value: 0x7f01000f
			public static int actionBarSplitStyle = 2130771983;

			// aapt resource value: 0x7f01000e
			public static int actionBarStyle = 2130771982;

			// aapt resource value: 0x7f01000b
			public static int actionBarTabBarStyle = 2130771979;

			// aapt resource value: 0x7f01000a
			public static int actionBarTabStyle = 2130771978;

			// aapt resource value: 0x7f01000c
			public static int actionBarTabTextStyle = 2130771980;

			// aapt resource value: 0x7f010010
			public static int actionBarWidgetTheme = 2130771984;

			// aapt resource value: 0x7f01003e
			public static int actionButtonStyle = 2130772030;

			// aapt resource value: 0x7f01003d
			public static int actionDropDownStyle = 2130772029;

			// aapt resource value: 0x7f010014
			public static int actionMenuTextAppearance = 2130771988;

			// aapt resource value: 0x7f010015
			public static int actionMenuTextColor = 2130771989;

			// aapt resource value: 0x7f010018
			public static int actionModeBackground = 2130771992;

			// aapt resource value: 0x7f010017
			public static int actionModeCloseButtonStyle = 2130771991;

			// aapt resource value: 0x7f01001a
			public static int actionModeCloseDrawable = 2130771994;

			// aapt resource value: 0x7f01001c
			public static int actionModePopupWindowStyle = 2130771996;

			// aapt resource value: 0x7f01001b
			public static int actionModeShareDrawable = 2130771995;

			// aapt resource value: 0x7f010019
			public static int actionModeSplitBackground = 2130771993;

			// aapt resource value: 0x7f010016
			public static int actionModeStyle = 2130771990;

			// aapt resource value: 0x7f01000d
			public static int actionOverflowButtonStyle = 2130771981;

			// aapt resource value: 0x7f010043
			public static int actionSpinnerItemStyle = 2130772035;

			// aapt resource value: 0x7f01004b
			public static int activatedBackgroundIndicator = 2130772043;

			// aapt resource value: 0x7f01004a
			public static int activityChooserViewStyle = 2130772042;

			// aapt resource value: 0x7f010006
			public static int background = 2130771974;

			// aapt resource value: 0x7f010007
			public static int backgroundSplit = 2130771975;

			// aapt resource value: 0x7f010053
			public static int backgroundStacked = 2130772051;

			// aapt resource value: 0x7f01001d
			public static int buttonStyleSmall = 2130771997;

			// aapt resource value: 0x7f010054
			public static int customNavigationLayout = 2130772052;

			// aapt resource value: 0x7f01004e
			public static int displayOptions = 2130772046;

			// aapt resource value: 0x7f010009
			public static int divider = 2130771977;

			// aapt resource value: 0x7f01003c
			public static int dividerVertical = 2130772028;

			// aapt resource value: 0x7f01004c
			public static int dropDownHintAppearance = 2130772044;

			// aapt resource value: 0x7f010040
			public static int dropDownListViewStyle = 2130772032;

			// aapt resource value: 0x7f010042
			public static int dropdownListPreferredItemHeight = 2130772034;

			// aapt resource value: 0x7f010063
			public static int expandActivityOverflowButtonDrawable = 2130772067;

			// aapt resource value: 0x7f01005d
			public static int headerBackground = 2130772061;

			// aapt resource value: 0x7f010008
			public static int height = 2130771976;

			// aapt resource value: 0x7f01003f
			public static int homeAsUpIndicator = 2130772031;

			// aapt resource value: 0x7f010055
			public static int homeLayout = 2130772053;

			// aapt resource value: 0x7f01005b
			public static int horizontalDivider = 2130772059;

			// aapt resource value: 0x7f010051
			public static int icon = 2130772049;

			// aapt resource value: 0x7f010064
			public static int iconifiedByDefault = 2130772068;

			// aapt resource value: 0x7f010057
			public static int indeterminateProgressStyle = 2130772055;

			// aapt resource value: 0x7f010062
			public static int initialActivityCount = 2130772066;

			// aapt resource value: 0x7f01005e
			public static int itemBackground = 2130772062;

			// aapt resource value: 0x7f010060
			public static int itemIconDisabledAlpha = 2130772064;

			// aapt resource value: 0x7f010059
			public static int itemPadding = 2130772057;

			// aapt resource value: 0x7f01005a
			public static int itemTextAppearance = 2130772058;

			// aapt resource value: 0x7f010000
			public static int layoutManager = 2130771968;

			// aapt resource value: 0x7f010049
			public static int listPopupWindowStyle = 2130772041;

			// aapt resource value: 0x7f010036
			public static int listPreferredItemHeightSmall = 2130772022;

			// aapt resource value: 0x7f010037
			public static int listPreferredItemPaddingLeft = 2130772023;

			// aapt resource value: 0x7f010038
			public static int listPreferredItemPaddingRight = 2130772024;

			// aapt resource value: 0x7f010052
			public static int logo = 2130772050;

			// aapt resource value: 0x7f01004d
			public static int navigationMode = 2130772045;

			// aapt resource value: 0x7f010041
			public static int popupMenuStyle = 2130772033;

			// aapt resource value: 0x7f010061
			public static int preserveIconSpacing = 2130772065;

			// aapt resource value: 0x7f010058
			public static int progressBarPadding = 2130772056;

			// aapt resource value: 0x7f010056
			public static int progressBarStyle = 2130772054;

			// aapt resource value: 0x7f010065
			public static int queryHint = 2130772069;

			// aapt resource value: 0x7f010002
			public static int reverseLayout = 2130771970;

			// aapt resource value: 0x7f010028
			public static int searchAutoCompleteTextView = 2130772008;

			// aapt resource value: 0x7f010029
			public static int searchDropdownBackground = 2130772009;

			// aapt resource value: 0x7f010033
			public static int searchResultListItemHeight = 2130772019;

			// aapt resource value: 0x7f01002a
			public static int searchViewCloseIcon = 2130772010;

			// aapt resource value: 0x7f01002e
			public static int searchViewEditQuery = 2130772014;

			// aapt resource value: 0x7f01002f
			public static int searchViewEditQueryBackground = 2130772015;

			// aapt resource value: 0x7f01002b
			public static int searchViewGoIcon = 2130772011;

			// aapt resource value: 0x7f01002c
			public static int searchViewSearchIcon = 2130772012;

			// aapt resource value: 0x7f010030
			public static int searchViewTextField = 2130772016;

			// aapt resource value: 0x7f010031
			public static int searchViewTextFieldRight = 2130772017;

			// aapt resource value: 0x7f01002d
			public static int searchViewVoiceIcon = 2130772013;

			// aapt resource value: 0x7f01001e
			public static int selectableItemBackground = 2130771998;

			// aapt resource value: 0x7f010001
			public static int spanCount = 2130771969;

			// aapt resource value: 0x7f010027
			public static int spinnerDropDownItemStyle = 2130772007;

			// aapt resource value: 0x7f010026
			public static int spinnerItemStyle = 2130772006;

			// aapt resource value: 0x7f010003
			public static int stackFromEnd = 2130771971;

			// aapt resource value: 0x7f010050
			public static int subtitle = 2130772048;

			// aapt resource value: 0x7f010005
			public static int subtitleTextStyle = 2130771973;

			// aapt resource value: 0x7f010020
			public static int textAppearanceLargePopupMenu = 2130772000;

			// aapt resource value: 0x7f010039
			public static int textAppearanceListItemSmall = 2130772025;

			// aapt resource value: 0x7f010035
			public static int textAppearanceSearchResultSubtitle = 2130772021;

			// aapt resource value: 0x7f010034
			public static int textAppearanceSearchResultTitle = 2130772020;

			// aapt resource value: 0x7f010022
			public static int textAppearanceSmall = 2130772002;

			// aapt resource value: 0x7f010021
			public static int textAppearanceSmallPopupMenu = 2130772001;

			// aapt resource value: 0x7f010023
			public static int textColorPrimary = 2130772003;

			// aapt resource value: 0x7f010024
			public static int textColorPrimaryDisableOnly = 2130772004;

			// aapt resource value: 0x7f010025
			public static int textColorPrimaryInverse = 2130772005;

			// aapt resource value: 0x7f010032
			public static int textColorSearchUrl = 2130772018;

			// aapt resource value: 0x7f01004f
			public static int title = 2130772047;

			// aapt resource value: 0x7f010004
			public static int titleTextStyle = 2130771972;

			// aapt resource value: 0x7f01005c
			public static int verticalDivider = 2130772060;

			// aapt resource value: 0x7f010045
			public static int windowActionBar = 2130772037;

			// aapt resource value: 0x7f010046
			public static int windowActionBarOverlay = 2130772038;

			// aapt resource value: 0x7f010047
			public static int windowActionModeOverlay = 2130772039;

			// aapt resource value: 0x7f01005f
			public static int windowAnimationStyle = 2130772063;

			// aapt resource value: 0x7f01001f
			public static int windowContentOverlay = 2130771999;

			// aapt resource value: 0x7f01003a
			public static int windowMinWidthMajor = 2130772026;

			// aapt resource value: 0x7f01003b
			public static int windowMinWidthMinor = 2130772027;

			// aapt resource value: 0x7f010044
			public static int windowNoTitle = 2130772036;

			// aapt resource value: 0x7f010048
			public static int windowSplitActionBar = 2130772040;
			
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Boolean {
			
			// aapt resource value: 0x7f070000
			public static int abs__action_bar_embed_tabs = 2131165184;

			// aapt resource value: 0x7f070002
			public static int abs__action_bar_expanded_action_views_exclusive = 2131165186;

			// aapt resource value: 0x7f070004
			public static int abs__config_actionMenuItemAllCaps = 2131165188;

			// aapt resource value: 0x7f070005
			public static int abs__config_allowActionMenuItemTextWithIcon = 2131165189;

			// aapt resource value: 0x7f070003
			public static int abs__config_showMenuShortcutsWhenKeyboardPresent = 2131165187;

			// aapt resource value: 0x7f070001
			public static int abs__split_action_bar_is_narrow = 2131165185;
			
			static Boolean() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f080000
			public static int abs__background_holo_dark = 2131230720;

			// aapt resource value: 0x7f080001
			public static int abs__background_holo_light = 2131230721;

			// aapt resource value: 0x7f080004
			public static int abs__bright_foreground_disabled_holo_dark = 2131230724;

			// aapt resource value: 0x7f080005
			public static int abs__bright_foreground_disabled_holo_light = 2131230725;

			// aapt resource value: 0x7f080002
			public static int abs__bright_foreground_holo_dark = 2131230722;

			// aapt resource value: 0x7f080003
			public static int abs__bright_foreground_holo_light = 2131230723;

			// aapt resource value: 0x7f080006
			public static int abs__primary_text_disable_only_holo_dark = 2131230726;

			// aapt resource value: 0x7f080007
			public static int abs__primary_text_disable_only_holo_light = 2131230727;

			// aapt resource value: 0x7f080008
			public static int abs__primary_text_holo_dark = 2131230728;

			// aapt resource value: 0x7f080009
			public static int abs__primary_text_holo_light = 2131230729;
			
			static Color() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f040004
			public static int abs__action_bar_default_height = 2130968580;

			// aapt resource value: 0x7f040005
			public static int abs__action_bar_icon_vertical_padding = 2130968581;

			// aapt resource value: 0x7f040009
			public static int abs__action_bar_subtitle_bottom_margin = 2130968585;

			// aapt resource value: 0x7f040007
			public static int abs__action_bar_subtitle_text_size = 2130968583;

			// aapt resource value: 0x7f040008
			public static int abs__action_bar_subtitle_top_margin = 2130968584;

			// aapt resource value: 0x7f040006
			public static int abs__action_bar_title_text_size = 2130968582;

			// aapt resource value: 0x7f04000a
			public static int abs__action_button_min_width = 2130968586;

			// aapt resource value: 0x7f040003
			public static int abs__config_prefDialogWidth = 2130968579;

			// aapt resource value: 0x7f040010
			public static int abs__dialog_min_width_major = 2130968592;

			// aapt resource value: 0x7f040011
			public static int abs__dialog_min_width_minor = 2130968593;

			// aapt resource value: 0x7f04000d
			public static int abs__dropdownitem_icon_width = 2130968589;

			// aapt resource value: 0x7f04000b
			public static int abs__dropdownitem_text_padding_left = 2130968587;

			// aapt resource value: 0x7f04000c
			public static int abs__dropdownitem_text_padding_right = 2130968588;

			// aapt resource value: 0x7f04000f
			public static int abs__search_view_preferred_width = 2130968591;

			// aapt resource value: 0x7f04000e
			public static int abs__search_view_text_min_width = 2130968590;

			// aapt resource value: 0x7f040000
			public static int item_touch_helper_max_drag_scroll_per_frame = 2130968576;

			// aapt resource value: 0x7f040001
			public static int item_touch_helper_swipe_escape_max_velocity = 2130968577;

			// aapt resource value: 0x7f040002
			public static int item_touch_helper_swipe_escape_velocity = 2130968578;
			
			static Dimension() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public static int abs__ab_bottom_solid_dark_holo = 2130837504;

			// aapt resource value: 0x7f020001
			public static int abs__ab_bottom_solid_inverse_holo = 2130837505;

			// aapt resource value: 0x7f020002
			public static int abs__ab_bottom_solid_light_holo = 2130837506;

			// aapt resource value: 0x7f020003
			public static int abs__ab_bottom_transparent_dark_holo = 2130837507;

			// aapt resource value: 0x7f020004
			public static int abs__ab_bottom_transparent_light_holo = 2130837508;

			// aapt resource value: 0x7f020005
			public static int abs__ab_share_pack_holo_dark = 2130837509;

			// aapt resource value: 0x7f020006
			public static int abs__ab_share_pack_holo_light = 2130837510;

			// aapt resource value: 0x7f020007
			public static int abs__ab_solid_dark_holo = 2130837511;

			// aapt resource value: 0x7f020008
			public static int abs__ab_solid_light_holo = 2130837512;

			// aapt resource value: 0x7f020009
			public static int abs__ab_solid_shadow_holo = 2130837513;

			// aapt resource value: 0x7f02000a
			public static int abs__ab_stacked_solid_dark_holo = 2130837514;

			// aapt resource value: 0x7f02000b
			public static int abs__ab_stacked_solid_light_holo = 2130837515;

			// aapt resource value: 0x7f02000c
			public static int abs__ab_stacked_transparent_dark_holo = 2130837516;

			// aapt resource value: 0x7f02000d
			public static int abs__ab_stacked_transparent_light_holo = 2130837517;

			// aapt resource value: 0x7f02000e
			public static int abs__ab_transparent_dark_holo = 2130837518;

			// aapt resource value: 0x7f02000f
			public static int abs__ab_transparent_light_holo = 2130837519;

			// aapt resource value: 0x7f020010
			public static int abs__activated_background_holo_dark = 2130837520;

			// aapt resource value: 0x7f020011
			public static int abs__activated_background_holo_light = 2130837521;

			// aapt resource value: 0x7f020012
			public static int abs__btn_cab_done_default_holo_dark = 2130837522;

			// aapt resource value: 0x7f020013
			public static int abs__btn_cab_done_default_holo_light = 2130837523;

			// aapt resource value: 0x7f020014
			public static int abs__btn_cab_done_focused_holo_dark = 2130837524;

			// aapt resource value: 0x7f020015
			public static int abs__btn_cab_done_focused_holo_light = 2130837525;

			// aapt resource value: 0x7f020016
			public static int abs__btn_cab_done_holo_dark = 2130837526;

			// aapt resource value: 0x7f020017
			public static int abs__btn_cab_done_holo_light = 2130837527;

			// aapt resource value: 0x7f020018
			public static int abs__btn_cab_done_pressed_holo_dark = 2130837528;

			// aapt resource value: 0x7f020019
			public static int abs__btn_cab_done_pressed_holo_light = 2130837529;

			// aapt resource value: 0x7f02001a
			public static int abs__cab_background_bottom_holo_dark = 2130837530;

			// aapt resource value: 0x7f02001b
			public static int abs__cab_background_bottom_holo_light = 2130837531;

			// aapt resource value: 0x7f02001c
			public static int abs__cab_background_top_holo_dark = 2130837532;

			// aapt resource value: 0x7f02001d
			public static int abs__cab_background_top_holo_light = 2130837533;

			// aapt resource value: 0x7f02001e
			public static int abs__ic_ab_back_holo_dark = 2130837534;

			// aapt resource value: 0x7f02001f
			public static int abs__ic_ab_back_holo_light = 2130837535;

			// aapt resource value: 0x7f020020
			public static int abs__ic_cab_done_holo_dark = 2130837536;

			// aapt resource value: 0x7f020021
			public static int abs__ic_cab_done_holo_light = 2130837537;

			// aapt resource value: 0x7f020022
			public static int abs__ic_clear = 2130837538;

			// aapt resource value: 0x7f020023
			public static int abs__ic_clear_disabled = 2130837539;

			// aapt resource value: 0x7f020024
			public static int abs__ic_clear_holo_light = 2130837540;

			// aapt resource value: 0x7f020025
			public static int abs__ic_clear_normal = 2130837541;

			// aapt resource value: 0x7f020026
			public static int abs__ic_clear_search_api_disabled_holo_light = 2130837542;

			// aapt resource value: 0x7f020027
			public static int abs__ic_clear_search_api_holo_light = 2130837543;

			// aapt resource value: 0x7f020028
			public static int abs__ic_commit_search_api_holo_dark = 2130837544;

			// aapt resource value: 0x7f020029
			public static int abs__ic_commit_search_api_holo_light = 2130837545;

			// aapt resource value: 0x7f02002a
			public static int abs__ic_go = 2130837546;

			// aapt resource value: 0x7f02002b
			public static int abs__ic_go_search_api_holo_light = 2130837547;

			// aapt resource value: 0x7f02002c
			public static int abs__ic_menu_moreoverflow_holo_dark = 2130837548;

			// aapt resource value: 0x7f02002d
			public static int abs__ic_menu_moreoverflow_holo_light = 2130837549;

			// aapt resource value: 0x7f02002e
			public static int abs__ic_menu_moreoverflow_normal_holo_dark = 2130837550;

			// aapt resource value: 0x7f02002f
			public static int abs__ic_menu_moreoverflow_normal_holo_light = 2130837551;

			// aapt resource value: 0x7f020030
			public static int abs__ic_menu_share_holo_dark = 2130837552;

			// aapt resource value: 0x7f020031
			public static int abs__ic_menu_share_holo_light = 2130837553;

			// aapt resource value: 0x7f020032
			public static int abs__ic_search = 2130837554;

			// aapt resource value: 0x7f020033
			public static int abs__ic_search_api_holo_light = 2130837555;

			// aapt resource value: 0x7f020034
			public static int abs__ic_voice_search = 2130837556;

			// aapt resource value: 0x7f020035
			public static int abs__ic_voice_search_api_holo_light = 2130837557;

			// aapt resource value: 0x7f020036
			public static int abs__item_background_holo_dark = 2130837558;

			// aapt resource value: 0x7f020037
			public static int abs__item_background_holo_light = 2130837559;

			// aapt resource value: 0x7f020038
			public static int abs__list_activated_holo = 2130837560;

			// aapt resource value: 0x7f020039
			public static int abs__list_divider_holo_dark = 2130837561;

			// aapt resource value: 0x7f02003a
			public static int abs__list_divider_holo_light = 2130837562;

			// aapt resource value: 0x7f02003b
			public static int abs__list_focused_holo = 2130837563;

			// aapt resource value: 0x7f02003c
			public static int abs__list_longpressed_holo = 2130837564;

			// aapt resource value: 0x7f02003d
			public static int abs__list_pressed_holo_dark = 2130837565;

			// aapt resource value: 0x7f02003e
			public static int abs__list_pressed_holo_light = 2130837566;

			// aapt resource value: 0x7f02003f
			public static int abs__list_selector_background_transition_holo_dark = 2130837567;

			// aapt resource value: 0x7f020040
			public static int abs__list_selector_background_transition_holo_light = 2130837568;

			// aapt resource value: 0x7f020041
			public static int abs__list_selector_disabled_holo_dark = 2130837569;

			// aapt resource value: 0x7f020042
			public static int abs__list_selector_disabled_holo_light = 2130837570;

			// aapt resource value: 0x7f020043
			public static int abs__list_selector_holo_dark = 2130837571;

			// aapt resource value: 0x7f020044
			public static int abs__list_selector_holo_light = 2130837572;

			// aapt resource value: 0x7f020045
			public static int abs__menu_dropdown_panel_holo_dark = 2130837573;

			// aapt resource value: 0x7f020046
			public static int abs__menu_dropdown_panel_holo_light = 2130837574;

			// aapt resource value: 0x7f020047
			public static int abs__progress_bg_holo_dark = 2130837575;

			// aapt resource value: 0x7f020048
			public static int abs__progress_bg_holo_light = 2130837576;

			// aapt resource value: 0x7f020049
			public static int abs__progress_horizontal_holo_dark = 2130837577;

			// aapt resource value: 0x7f02004a
			public static int abs__progress_horizontal_holo_light = 2130837578;

			// aapt resource value: 0x7f02004b
			public static int abs__progress_medium_holo = 2130837579;

			// aapt resource value: 0x7f02004c
			public static int abs__progress_primary_holo_dark = 2130837580;

			// aapt resource value: 0x7f02004d
			public static int abs__progress_primary_holo_light = 2130837581;

			// aapt resource value: 0x7f02004e
			public static int abs__progress_secondary_holo_dark = 2130837582;

			// aapt resource value: 0x7f02004f
			public static int abs__progress_secondary_holo_light = 2130837583;

			// aapt resource value: 0x7f020050
			public static int abs__search_dropdown_dark = 2130837584;

			// aapt resource value: 0x7f020051
			public static int abs__search_dropdown_light = 2130837585;

			// aapt resource value: 0x7f020052
			public static int abs__spinner_48_inner_holo = 2130837586;

			// aapt resource value: 0x7f020053
			public static int abs__spinner_48_outer_holo = 2130837587;

			// aapt resource value: 0x7f020054
			public static int abs__spinner_ab_default_holo_dark = 2130837588;

			// aapt resource value: 0x7f020055
			public static int abs__spinner_ab_default_holo_light = 2130837589;

			// aapt resource value: 0x7f020056
			public static int abs__spinner_ab_disabled_holo_dark = 2130837590;

			// aapt resource value: 0x7f020057
			public static int abs__spinner_ab_disabled_holo_light = 2130837591;

			// aapt resource value: 0x7f020058
			public static int abs__spinner_ab_focused_holo_dark = 2130837592;

			// aapt resource value: 0x7f020059
			public static int abs__spinner_ab_focused_holo_light = 2130837593;

			// aapt resource value: 0x7f02005a
			public static int abs__spinner_ab_holo_dark = 2130837594;

			// aapt resource value: 0x7f02005b
			public static int abs__spinner_ab_holo_light = 2130837595;

			// aapt resource value: 0x7f02005c
			public static int abs__spinner_ab_pressed_holo_dark = 2130837596;

			// aapt resource value: 0x7f02005d
			public static int abs__spinner_ab_pressed_holo_light = 2130837597;

			// aapt resource value: 0x7f02005e
			public static int abs__tab_indicator_ab_holo = 2130837598;

			// aapt resource value: 0x7f02005f
			public static int abs__tab_selected_focused_holo = 2130837599;

			// aapt resource value: 0x7f020060
			public static int abs__tab_selected_holo = 2130837600;

			// aapt resource value: 0x7f020061
			public static int abs__tab_selected_pressed_holo = 2130837601;

			// aapt resource value: 0x7f020062
			public static int abs__tab_unselected_pressed_holo = 2130837602;

			// aapt resource value: 0x7f020063
			public static int abs__textfield_search_default_holo_dark = 2130837603;

			// aapt resource value: 0x7f020064
			public static int abs__textfield_search_default_holo_light = 2130837604;

			// aapt resource value: 0x7f020065
			public static int abs__textfield_search_right_default_holo_dark = 2130837605;

			// aapt resource value: 0x7f020066
			public static int abs__textfield_search_right_default_holo_light = 2130837606;

			// aapt resource value: 0x7f020067
			public static int abs__textfield_search_right_selected_holo_dark = 2130837607;

			// aapt resource value: 0x7f020068
			public static int abs__textfield_search_right_selected_holo_light = 2130837608;

			// aapt resource value: 0x7f020069
			public static int abs__textfield_search_selected_holo_dark = 2130837609;

			// aapt resource value: 0x7f02006a
			public static int abs__textfield_search_selected_holo_light = 2130837610;

			// aapt resource value: 0x7f02006b
			public static int abs__textfield_searchview_holo_dark = 2130837611;

			// aapt resource value: 0x7f02006c
			public static int abs__textfield_searchview_holo_light = 2130837612;

			// aapt resource value: 0x7f02006d
			public static int abs__textfield_searchview_right_holo_dark = 2130837613;

			// aapt resource value: 0x7f02006e
			public static int abs__textfield_searchview_right_holo_light = 2130837614;

			// aapt resource value: 0x7f02006f
			public static int abs__toast_frame = 2130837615;

			// aapt resource value: 0x7f020070
			public static int connected = 2130837616;

			// aapt resource value: 0x7f020071
			public static int DemoShape = 2130837617;

			// aapt resource value: 0x7f020072
			public static int disconnected = 2130837618;

			// aapt resource value: 0x7f020073
			public static int home = 2130837619;

			// aapt resource value: 0x7f020074
			public static int screen = 2130837620;
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f050021
			public static int abs__action_bar = 2131034145;

			// aapt resource value: 0x7f050020
			public static int abs__action_bar_container = 2131034144;

			// aapt resource value: 0x7f050012
			public static int abs__action_bar_subtitle = 2131034130;

			// aapt resource value: 0x7f050011
			public static int abs__action_bar_title = 2131034129;

			// aapt resource value: 0x7f050022
			public static int abs__action_context_bar = 2131034146;

			// aapt resource value: 0x7f050003
			public static int abs__action_menu_divider = 2131034115;

			// aapt resource value: 0x7f050004
			public static int abs__action_menu_presenter = 2131034116;

			// aapt resource value: 0x7f050026
			public static int abs__action_mode_bar = 2131034150;

			// aapt resource value: 0x7f050025
			public static int abs__action_mode_bar_stub = 2131034149;

			// aapt resource value: 0x7f050015
			public static int abs__action_mode_close_button = 2131034133;

			// aapt resource value: 0x7f050016
			public static int abs__activity_chooser_view_content = 2131034134;

			// aapt resource value: 0x7f05001d
			public static int abs__checkbox = 2131034141;

			// aapt resource value: 0x7f050023
			public static int abs__content = 2131034147;

			// aapt resource value: 0x7f050019
			public static int abs__default_activity_button = 2131034137;

			// aapt resource value: 0x7f050017
			public static int abs__expand_activities_button = 2131034135;

			// aapt resource value: 0x7f050001
			public static int abs__home = 2131034113;

			// aapt resource value: 0x7f05001b
			public static int abs__icon = 2131034139;

			// aapt resource value: 0x7f050018
			public static int abs__image = 2131034136;

			// aapt resource value: 0x7f050013
			public static int abs__imageButton = 2131034131;

			// aapt resource value: 0x7f05001a
			public static int abs__list_item = 2131034138;

			// aapt resource value: 0x7f050005
			public static int abs__progress_circular = 2131034117;

			// aapt resource value: 0x7f050006
			public static int abs__progress_horizontal = 2131034118;

			// aapt resource value: 0x7f05001e
			public static int abs__radio = 2131034142;

			// aapt resource value: 0x7f050029
			public static int abs__search_badge = 2131034153;

			// aapt resource value: 0x7f050028
			public static int abs__search_bar = 2131034152;

			// aapt resource value: 0x7f05002a
			public static int abs__search_button = 2131034154;

			// aapt resource value: 0x7f05002f
			public static int abs__search_close_btn = 2131034159;

			// aapt resource value: 0x7f05002b
			public static int abs__search_edit_frame = 2131034155;

			// aapt resource value: 0x7f050031
			public static int abs__search_go_btn = 2131034161;

			// aapt resource value: 0x7f05002c
			public static int abs__search_mag_icon = 2131034156;

			// aapt resource value: 0x7f05002d
			public static int abs__search_plate = 2131034157;

			// aapt resource value: 0x7f05002e
			public static int abs__search_src_text = 2131034158;

			// aapt resource value: 0x7f050032
			public static int abs__search_voice_btn = 2131034162;

			// aapt resource value: 0x7f05001f
			public static int abs__shortcut = 2131034143;

			// aapt resource value: 0x7f050024
			public static int abs__split_action_bar = 2131034148;

			// aapt resource value: 0x7f050030
			public static int abs__submit_area = 2131034160;

			// aapt resource value: 0x7f050014
			public static int abs__textButton = 2131034132;

			// aapt resource value: 0x7f05001c
			public static int abs__title = 2131034140;

			// aapt resource value: 0x7f050002
			public static int abs__up = 2131034114;

			// aapt resource value: 0x7f05000b
			public static int disableHome = 2131034123;

			// aapt resource value: 0x7f050027
			public static int edit_query = 2131034151;

			// aapt resource value: 0x7f05000c
			public static int homeAsUp = 2131034124;

			// aapt resource value: 0x7f050000
			public static int item_touch_helper_previous_elevation = 2131034112;

			// aapt resource value: 0x7f050008
			public static int listMode = 2131034120;

			// aapt resource value: 0x7f050009
			public static int normal = 2131034121;

			// aapt resource value: 0x7f05000d
			public static int showCustom = 2131034125;

			// aapt resource value: 0x7f05000e
			public static int showHome = 2131034126;

			// aapt resource value: 0x7f05000f
			public static int showTitle = 2131034127;

			// aapt resource value: 0x7f05000a
			public static int tabMode = 2131034122;

			// aapt resource value: 0x7f050010
			public static int useLogo = 2131034128;

			// aapt resource value: 0x7f050007
			public static int wrap_content = 2131034119;
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f090000
			public static int abs__max_action_buttons = 2131296256;
			
			static Integer() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public static int abs__action_bar_home = 2130903040;

			// aapt resource value: 0x7f030001
			public static int abs__action_bar_tab = 2130903041;

			// aapt resource value: 0x7f030002
			public static int abs__action_bar_tab_bar_view = 2130903042;

			// aapt resource value: 0x7f030003
			public static int abs__action_bar_title_item = 2130903043;

			// aapt resource value: 0x7f030004
			public static int abs__action_menu_item_layout = 2130903044;

			// aapt resource value: 0x7f030005
			public static int abs__action_menu_layout = 2130903045;

			// aapt resource value: 0x7f030006
			public static int abs__action_mode_bar = 2130903046;

			// aapt resource value: 0x7f030007
			public static int abs__action_mode_close_item = 2130903047;

			// aapt resource value: 0x7f030008
			public static int abs__activity_chooser_view = 2130903048;

			// aapt resource value: 0x7f030009
			public static int abs__activity_chooser_view_list_item = 2130903049;

			// aapt resource value: 0x7f03000a
			public static int abs__list_menu_item_checkbox = 2130903050;

			// aapt resource value: 0x7f03000b
			public static int abs__list_menu_item_icon = 2130903051;

			// aapt resource value: 0x7f03000c
			public static int abs__list_menu_item_radio = 2130903052;

			// aapt resource value: 0x7f03000d
			public static int abs__popup_menu_item_layout = 2130903053;

			// aapt resource value: 0x7f03000e
			public static int abs__screen_action_bar = 2130903054;

			// aapt resource value: 0x7f03000f
			public static int abs__screen_action_bar_overlay = 2130903055;

			// aapt resource value: 0x7f030010
			public static int abs__screen_simple = 2130903056;

			// aapt resource value: 0x7f030011
			public static int abs__screen_simple_overlay_action_mode = 2130903057;

			// aapt resource value: 0x7f030012
			public static int abs__search_dropdown_item_icons_2line = 2130903058;

			// aapt resource value: 0x7f030013
			public static int abs__search_view = 2130903059;

			// aapt resource value: 0x7f030014
			public static int abs__simple_dropdown_hint = 2130903060;

			// aapt resource value: 0x7f030015
			public static int sherlock_spinner_dropdown_item = 2130903061;

			// aapt resource value: 0x7f030016
			public static int sherlock_spinner_item = 2130903062;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f060001
			public static int ApplicationName = 2131099649;

			// aapt resource value: 0x7f060000
			public static int Hello = 2131099648;

			// aapt resource value: 0x7f060002
			public static int abs__action_bar_home_description = 2131099650;

			// aapt resource value: 0x7f060003
			public static int abs__action_bar_up_description = 2131099651;

			// aapt resource value: 0x7f060004
			public static int abs__action_menu_overflow_description = 2131099652;

			// aapt resource value: 0x7f060005
			public static int abs__action_mode_done = 2131099653;

			// aapt resource value: 0x7f060006
			public static int abs__activity_chooser_view_see_all = 2131099654;

			// aapt resource value: 0x7f060007
			public static int abs__activitychooserview_choose_application = 2131099655;

			// aapt resource value: 0x7f06000c
			public static int abs__searchview_description_clear = 2131099660;

			// aapt resource value: 0x7f06000b
			public static int abs__searchview_description_query = 2131099659;

			// aapt resource value: 0x7f06000a
			public static int abs__searchview_description_search = 2131099658;

			// aapt resource value: 0x7f06000d
			public static int abs__searchview_description_submit = 2131099661;

			// aapt resource value: 0x7f06000e
			public static int abs__searchview_description_voice = 2131099662;

			// aapt resource value: 0x7f060008
			public static int abs__shareactionprovider_share_with = 2131099656;

			// aapt resource value: 0x7f060009
			public static int abs__shareactionprovider_share_with_application = 2131099657;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f0a0046
			public static int Sherlock___TextAppearance_Small = 2131361862;

			// aapt resource value: 0x7f0a0051
			public static int Sherlock___Theme = 2131361873;

			// aapt resource value: 0x7f0a0053
			public static int Sherlock___Theme_DarkActionBar = 2131361875;

			// aapt resource value: 0x7f0a0052
			public static int Sherlock___Theme_Light = 2131361874;

			// aapt resource value: 0x7f0a0001
			public static int Sherlock___Widget_ActionBar = 2131361793;

			// aapt resource value: 0x7f0a0016
			public static int Sherlock___Widget_ActionMode = 2131361814;

			// aapt resource value: 0x7f0a001e
			public static int Sherlock___Widget_ActivityChooserView = 2131361822;

			// aapt resource value: 0x7f0a0029
			public static int Sherlock___Widget_Holo_DropDownItem = 2131361833;

			// aapt resource value: 0x7f0a0026
			public static int Sherlock___Widget_Holo_ListView = 2131361830;

			// aapt resource value: 0x7f0a0023
			public static int Sherlock___Widget_Holo_Spinner = 2131361827;

			// aapt resource value: 0x7f0a0033
			public static int Sherlock___Widget_SearchAutoCompleteTextView = 2131361843;

			// aapt resource value: 0x7f0a004a
			public static int TextAppearance_Sherlock = 2131361866;

			// aapt resource value: 0x7f0a004e
			public static int TextAppearance_Sherlock_Light_SearchResult = 2131361870;

			// aapt resource value: 0x7f0a0050
			public static int TextAppearance_Sherlock_Light_SearchResult_Subtitle = 2131361872;

			// aapt resource value: 0x7f0a004f
			public static int TextAppearance_Sherlock_Light_SearchResult_Title = 2131361871;

			// aapt resource value: 0x7f0a0048
			public static int TextAppearance_Sherlock_Light_Small = 2131361864;

			// aapt resource value: 0x7f0a0041
			public static int TextAppearance_Sherlock_Light_Widget_PopupMenu_Large = 2131361857;

			// aapt resource value: 0x7f0a0043
			public static int TextAppearance_Sherlock_Light_Widget_PopupMenu_Small = 2131361859;

			// aapt resource value: 0x7f0a004b
			public static int TextAppearance_Sherlock_SearchResult = 2131361867;

			// aapt resource value: 0x7f0a004d
			public static int TextAppearance_Sherlock_SearchResult_Subtitle = 2131361869;

			// aapt resource value: 0x7f0a004c
			public static int TextAppearance_Sherlock_SearchResult_Title = 2131361868;

			// aapt resource value: 0x7f0a0047
			public static int TextAppearance_Sherlock_Small = 2131361863;

			// aapt resource value: 0x7f0a0036
			public static int TextAppearance_Sherlock_Widget_ActionBar_Menu = 2131361846;

			// aapt resource value: 0x7f0a0039
			public static int TextAppearance_Sherlock_Widget_ActionBar_Subtitle = 2131361849;

			// aapt resource value: 0x7f0a003a
			public static int TextAppearance_Sherlock_Widget_ActionBar_Subtitle_Inverse = 2131361850;

			// aapt resource value: 0x7f0a0037
			public static int TextAppearance_Sherlock_Widget_ActionBar_Title = 2131361847;

			// aapt resource value: 0x7f0a0038
			public static int TextAppearance_Sherlock_Widget_ActionBar_Title_Inverse = 2131361848;

			// aapt resource value: 0x7f0a003d
			public static int TextAppearance_Sherlock_Widget_ActionMode_Subtitle = 2131361853;

			// aapt resource value: 0x7f0a003e
			public static int TextAppearance_Sherlock_Widget_ActionMode_Subtitle_Inverse = 2131361854;

			// aapt resource value: 0x7f0a003b
			public static int TextAppearance_Sherlock_Widget_ActionMode_Title = 2131361851;

			// aapt resource value: 0x7f0a003c
			public static int TextAppearance_Sherlock_Widget_ActionMode_Title_Inverse = 2131361852;

			// aapt resource value: 0x7f0a0049
			public static int TextAppearance_Sherlock_Widget_DropDownHint = 2131361865;

			// aapt resource value: 0x7f0a0045
			public static int TextAppearance_Sherlock_Widget_DropDownItem = 2131361861;

			// aapt resource value: 0x7f0a003f
			public static int TextAppearance_Sherlock_Widget_PopupMenu = 2131361855;

			// aapt resource value: 0x7f0a0040
			public static int TextAppearance_Sherlock_Widget_PopupMenu_Large = 2131361856;

			// aapt resource value: 0x7f0a0042
			public static int TextAppearance_Sherlock_Widget_PopupMenu_Small = 2131361858;

			// aapt resource value: 0x7f0a0044
			public static int TextAppearance_Sherlock_Widget_TextView_SpinnerItem = 2131361860;

			// aapt resource value: 0x7f0a0054
			public static int Theme_Sherlock = 2131361876;

			// aapt resource value: 0x7f0a0055
			public static int Theme_Sherlock_Light = 2131361877;

			// aapt resource value: 0x7f0a0056
			public static int Theme_Sherlock_Light_DarkActionBar = 2131361878;

			// aapt resource value: 0x7f0a0058
			public static int Theme_Sherlock_Light_NoActionBar = 2131361880;

			// aapt resource value: 0x7f0a0057
			public static int Theme_Sherlock_NoActionBar = 2131361879;

			// aapt resource value: 0x7f0a0000
			public static int Widget = 2131361792;

			// aapt resource value: 0x7f0a0002
			public static int Widget_Sherlock_ActionBar = 2131361794;

			// aapt resource value: 0x7f0a0003
			public static int Widget_Sherlock_ActionBar_Solid = 2131361795;

			// aapt resource value: 0x7f0a000a
			public static int Widget_Sherlock_ActionBar_TabBar = 2131361802;

			// aapt resource value: 0x7f0a000d
			public static int Widget_Sherlock_ActionBar_TabText = 2131361805;

			// aapt resource value: 0x7f0a0007
			public static int Widget_Sherlock_ActionBar_TabView = 2131361799;

			// aapt resource value: 0x7f0a0010
			public static int Widget_Sherlock_ActionButton = 2131361808;

			// aapt resource value: 0x7f0a0012
			public static int Widget_Sherlock_ActionButton_CloseMode = 2131361810;

			// aapt resource value: 0x7f0a0014
			public static int Widget_Sherlock_ActionButton_Overflow = 2131361812;

			// aapt resource value: 0x7f0a0017
			public static int Widget_Sherlock_ActionMode = 2131361815;

			// aapt resource value: 0x7f0a001f
			public static int Widget_Sherlock_ActivityChooserView = 2131361823;

			// aapt resource value: 0x7f0a0021
			public static int Widget_Sherlock_Button_Small = 2131361825;

			// aapt resource value: 0x7f0a002a
			public static int Widget_Sherlock_DropDownItem_Spinner = 2131361834;

			// aapt resource value: 0x7f0a0004
			public static int Widget_Sherlock_Light_ActionBar = 2131361796;

			// aapt resource value: 0x7f0a0005
			public static int Widget_Sherlock_Light_ActionBar_Solid = 2131361797;

			// aapt resource value: 0x7f0a0006
			public static int Widget_Sherlock_Light_ActionBar_Solid_Inverse = 2131361798;

			// aapt resource value: 0x7f0a000b
			public static int Widget_Sherlock_Light_ActionBar_TabBar = 2131361803;

			// aapt resource value: 0x7f0a000c
			public static int Widget_Sherlock_Light_ActionBar_TabBar_Inverse = 2131361804;

			// aapt resource value: 0x7f0a000e
			public static int Widget_Sherlock_Light_ActionBar_TabText = 2131361806;

			// aapt resource value: 0x7f0a000f
			public static int Widget_Sherlock_Light_ActionBar_TabText_Inverse = 2131361807;

			// aapt resource value: 0x7f0a0008
			public static int Widget_Sherlock_Light_ActionBar_TabView = 2131361800;

			// aapt resource value: 0x7f0a0009
			public static int Widget_Sherlock_Light_ActionBar_TabView_Inverse = 2131361801;

			// aapt resource value: 0x7f0a0011
			public static int Widget_Sherlock_Light_ActionButton = 2131361809;

			// aapt resource value: 0x7f0a0013
			public static int Widget_Sherlock_Light_ActionButton_CloseMode = 2131361811;

			// aapt resource value: 0x7f0a0015
			public static int Widget_Sherlock_Light_ActionButton_Overflow = 2131361813;

			// aapt resource value: 0x7f0a0018
			public static int Widget_Sherlock_Light_ActionMode = 2131361816;

			// aapt resource value: 0x7f0a0019
			public static int Widget_Sherlock_Light_ActionMode_Inverse = 2131361817;

			// aapt resource value: 0x7f0a0020
			public static int Widget_Sherlock_Light_ActivityChooserView = 2131361824;

			// aapt resource value: 0x7f0a0022
			public static int Widget_Sherlock_Light_Button_Small = 2131361826;

			// aapt resource value: 0x7f0a002b
			public static int Widget_Sherlock_Light_DropDownItem_Spinner = 2131361835;

			// aapt resource value: 0x7f0a001b
			public static int Widget_Sherlock_Light_ListPopupWindow = 2131361819;

			// aapt resource value: 0x7f0a0028
			public static int Widget_Sherlock_Light_ListView_DropDown = 2131361832;

			// aapt resource value: 0x7f0a001d
			public static int Widget_Sherlock_Light_PopupMenu = 2131361821;

			// aapt resource value: 0x7f0a002d
			public static int Widget_Sherlock_Light_PopupWindow_ActionMode = 2131361837;

			// aapt resource value: 0x7f0a002f
			public static int Widget_Sherlock_Light_ProgressBar = 2131361839;

			// aapt resource value: 0x7f0a0031
			public static int Widget_Sherlock_Light_ProgressBar_Horizontal = 2131361841;

			// aapt resource value: 0x7f0a0035
			public static int Widget_Sherlock_Light_SearchAutoCompleteTextView = 2131361845;

			// aapt resource value: 0x7f0a0025
			public static int Widget_Sherlock_Light_Spinner_DropDown_ActionBar = 2131361829;

			// aapt resource value: 0x7f0a001a
			public static int Widget_Sherlock_ListPopupWindow = 2131361818;

			// aapt resource value: 0x7f0a0027
			public static int Widget_Sherlock_ListView_DropDown = 2131361831;

			// aapt resource value: 0x7f0a001c
			public static int Widget_Sherlock_PopupMenu = 2131361820;

			// aapt resource value: 0x7f0a002c
			public static int Widget_Sherlock_PopupWindow_ActionMode = 2131361836;

			// aapt resource value: 0x7f0a002e
			public static int Widget_Sherlock_ProgressBar = 2131361838;

			// aapt resource value: 0x7f0a0030
			public static int Widget_Sherlock_ProgressBar_Horizontal = 2131361840;

			// aapt resource value: 0x7f0a0034
			public static int Widget_Sherlock_SearchAutoCompleteTextView = 2131361844;

			// aapt resource value: 0x7f0a0024
			public static int Widget_Sherlock_Spinner_DropDown_ActionBar = 2131361828;

			// aapt resource value: 0x7f0a0032
			public static int Widget_Sherlock_TextView_SpinnerItem = 2131361842;
			
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] RecyclerView = new int[] {
					16842948,
					2130771968,
					2130771969,
					2130771970,
					2130771971};
			
			public static int RecyclerView_android_orientation = 0;
			
			public static int RecyclerView_layoutManager = 1;
			
			public static int RecyclerView_reverseLayout = 3;
			
			public static int RecyclerView_spanCount = 2;
			
			public static int RecyclerView_stackFromEnd = 4;
			
			public static int[] SherlockActionBar = new int[] {
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130772045,
					2130772046,
					2130772047,
					2130772048,
					2130772049,
					2130772050,
					2130772051,
					2130772052,
					2130772053,
					2130772054,
					2130772055,
					2130772056,
					2130772057};
			
			public static int SherlockActionBar_background = 2;
			
			public static int SherlockActionBar_backgroundSplit = 3;
			
			public static int SherlockActionBar_backgroundStacked = 12;
			
			public static int SherlockActionBar_customNavigationLayout = 13;
			
			public static int SherlockActionBar_displayOptions = 7;
			
			public static int SherlockActionBar_divider = 5;
			
			public static int SherlockActionBar_height = 4;
			
			public static int SherlockActionBar_homeLayout = 14;
			
			public static int SherlockActionBar_icon = 10;
			
			public static int SherlockActionBar_indeterminateProgressStyle = 16;
			
			public static int SherlockActionBar_itemPadding = 18;
			
			public static int SherlockActionBar_logo = 11;
			
			public static int SherlockActionBar_navigationMode = 6;
			
			public static int SherlockActionBar_progressBarPadding = 17;
			
			public static int SherlockActionBar_progressBarStyle = 15;
			
			public static int SherlockActionBar_subtitle = 9;
			
			public static int SherlockActionBar_subtitleTextStyle = 1;
			
			public static int SherlockActionBar_title = 8;
			
			public static int SherlockActionBar_titleTextStyle = 0;
			
			public static int[] SherlockActionMenuItemView = new int[] {
					16843071};
			
			public static int SherlockActionMenuItemView_android_minWidth = 0;
			
			public static int[] SherlockActionMode = new int[] {
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976};
			
			public static int SherlockActionMode_background = 2;
			
			public static int SherlockActionMode_backgroundSplit = 3;
			
			public static int SherlockActionMode_height = 4;
			
			public static int SherlockActionMode_subtitleTextStyle = 1;
			
			public static int SherlockActionMode_titleTextStyle = 0;
			
			public static int[] SherlockActivityChooserView = new int[] {
					16842964,
					2130772066,
					2130772067};
			
			public static int SherlockActivityChooserView_android_background = 0;
			
			public static int SherlockActivityChooserView_expandActivityOverflowButtonDrawable = 2;
			
			public static int SherlockActivityChooserView_initialActivityCount = 1;
			
			public static int[] SherlockMenuGroup = new int[] {
					16842766,
					16842960,
					16843156,
					16843230,
					16843231,
					16843232};
			
			public static int SherlockMenuGroup_android_checkableBehavior = 5;
			
			public static int SherlockMenuGroup_android_enabled = 0;
			
			public static int SherlockMenuGroup_android_id = 1;
			
			public static int SherlockMenuGroup_android_menuCategory = 3;
			
			public static int SherlockMenuGroup_android_orderInCategory = 4;
			
			public static int SherlockMenuGroup_android_visible = 2;
			
			public static int[] SherlockMenuItem = new int[] {
					16842754,
					16842766,
					16842960,
					16843014,
					16843156,
					16843230,
					16843231,
					16843233,
					16843234,
					16843235,
					16843236,
					16843237,
					16843375,
					16843481,
					16843515,
					16843516,
					16843657};
			
			public static int SherlockMenuItem_android_actionLayout = 14;
			
			public static int SherlockMenuItem_android_actionProviderClass = 16;
			
			public static int SherlockMenuItem_android_actionViewClass = 15;
			
			public static int SherlockMenuItem_android_alphabeticShortcut = 9;
			
			public static int SherlockMenuItem_android_checkable = 11;
			
			public static int SherlockMenuItem_android_checked = 3;
			
			public static int SherlockMenuItem_android_enabled = 1;
			
			public static int SherlockMenuItem_android_icon = 0;
			
			public static int SherlockMenuItem_android_id = 2;
			
			public static int SherlockMenuItem_android_menuCategory = 5;
			
			public static int SherlockMenuItem_android_numericShortcut = 10;
			
			public static int SherlockMenuItem_android_onClick = 12;
			
			public static int SherlockMenuItem_android_orderInCategory = 6;
			
			public static int SherlockMenuItem_android_showAsAction = 13;
			
			public static int SherlockMenuItem_android_title = 7;
			
			public static int SherlockMenuItem_android_titleCondensed = 8;
			
			public static int SherlockMenuItem_android_visible = 4;
			
			public static int[] SherlockMenuView = new int[] {
					2130772058,
					2130772059,
					2130772060,
					2130772061,
					2130772062,
					2130772063,
					2130772064,
					2130772065};
			
			public static int SherlockMenuView_headerBackground = 3;
			
			public static int SherlockMenuView_horizontalDivider = 1;
			
			public static int SherlockMenuView_itemBackground = 4;
			
			public static int SherlockMenuView_itemIconDisabledAlpha = 6;
			
			public static int SherlockMenuView_itemTextAppearance = 0;
			
			public static int SherlockMenuView_preserveIconSpacing = 7;
			
			public static int SherlockMenuView_verticalDivider = 2;
			
			public static int SherlockMenuView_windowAnimationStyle = 5;
			
			public static int[] SherlockSearchView = new int[] {
					16843039,
					16843296,
					16843364,
					2130772068,
					2130772069};
			
			public static int SherlockSearchView_android_imeOptions = 2;
			
			public static int SherlockSearchView_android_inputType = 1;
			
			public static int SherlockSearchView_android_maxWidth = 0;
			
			public static int SherlockSearchView_iconifiedByDefault = 3;
			
			public static int SherlockSearchView_queryHint = 4;
			
			public static int[] SherlockSpinner = new int[] {
					16842927,
					16843125,
					16843126,
					16843131,
					16843362,
					16843436,
					16843437,
					16843773};
			
			public static int SherlockSpinner_android_dropDownHorizontalOffset = 5;
			
			public static int SherlockSpinner_android_dropDownSelector = 1;
			
			public static int SherlockSpinner_android_dropDownVerticalOffset = 6;
			
			public static int SherlockSpinner_android_dropDownWidth = 4;
			
			public static int SherlockSpinner_android_gravity = 0;
			
			public static int SherlockSpinner_android_popupBackground = 2;
			
			public static int SherlockSpinner_android_popupPromptView = 7;
			
			public static int SherlockSpinner_android_prompt = 3;
			
			public static int[] SherlockTheme = new int[] {
					2130771978,
					2130771979,
					2130771980,
					2130771981,
					2130771982,
					2130771983,
					2130771984,
					2130771985,
					2130771986,
					2130771987,
					2130771988,
					2130771989,
					2130771990,
					2130771991,
					2130771992,
					2130771993,
					2130771994,
					2130771995,
					2130771996,
					2130771997,
					2130771998,
					2130771999,
					2130772000,
					2130772001,
					2130772002,
					2130772003,
					2130772004,
					2130772005,
					2130772006,
					2130772007,
					2130772008,
					2130772009,
					2130772010,
					2130772011,
					2130772012,
					2130772013,
					2130772014,
					2130772015,
					2130772016,
					2130772017,
					2130772018,
					2130772019,
					2130772020,
					2130772021,
					2130772022,
					2130772023,
					2130772024,
					2130772025,
					2130772026,
					2130772027,
					2130772028,
					2130772029,
					2130772030,
					2130772031,
					2130772032,
					2130772033,
					2130772034,
					2130772035,
					2130772036,
					2130772037,
					2130772038,
					2130772039,
					2130772040,
					2130772041,
					2130772042,
					2130772043,
					2130772044};
			
			public static int SherlockTheme_actionBarDivider = 8;
			
			public static int SherlockTheme_actionBarItemBackground = 9;
			
			public static int SherlockTheme_actionBarSize = 7;
			
			public static int SherlockTheme_actionBarSplitStyle = 5;
			
			public static int SherlockTheme_actionBarStyle = 4;
			
			public static int SherlockTheme_actionBarTabBarStyle = 1;
			
			public static int SherlockTheme_actionBarTabStyle = 0;
			
			public static int SherlockTheme_actionBarTabTextStyle = 2;
			
			public static int SherlockTheme_actionBarWidgetTheme = 6;
			
			public static int SherlockTheme_actionButtonStyle = 52;
			
			public static int SherlockTheme_actionDropDownStyle = 51;
			
			public static int SherlockTheme_actionMenuTextAppearance = 10;
			
			public static int SherlockTheme_actionMenuTextColor = 11;
			
			public static int SherlockTheme_actionModeBackground = 14;
			
			public static int SherlockTheme_actionModeCloseButtonStyle = 13;
			
			public static int SherlockTheme_actionModeCloseDrawable = 16;
			
			public static int SherlockTheme_actionModePopupWindowStyle = 18;
			
			public static int SherlockTheme_actionModeShareDrawable = 17;
			
			public static int SherlockTheme_actionModeSplitBackground = 15;
			
			public static int SherlockTheme_actionModeStyle = 12;
			
			public static int SherlockTheme_actionOverflowButtonStyle = 3;
			
			public static int SherlockTheme_actionSpinnerItemStyle = 57;
			
			public static int SherlockTheme_activatedBackgroundIndicator = 65;
			
			public static int SherlockTheme_activityChooserViewStyle = 64;
			
			public static int SherlockTheme_buttonStyleSmall = 19;
			
			public static int SherlockTheme_dividerVertical = 50;
			
			public static int SherlockTheme_dropDownHintAppearance = 66;
			
			public static int SherlockTheme_dropDownListViewStyle = 54;
			
			public static int SherlockTheme_dropdownListPreferredItemHeight = 56;
			
			public static int SherlockTheme_homeAsUpIndicator = 53;
			
			public static int SherlockTheme_listPopupWindowStyle = 63;
			
			public static int SherlockTheme_listPreferredItemHeightSmall = 44;
			
			public static int SherlockTheme_listPreferredItemPaddingLeft = 45;
			
			public static int SherlockTheme_listPreferredItemPaddingRight = 46;
			
			public static int SherlockTheme_popupMenuStyle = 55;
			
			public static int SherlockTheme_searchAutoCompleteTextView = 30;
			
			public static int SherlockTheme_searchDropdownBackground = 31;
			
			public static int SherlockTheme_searchResultListItemHeight = 41;
			
			public static int SherlockTheme_searchViewCloseIcon = 32;
			
			public static int SherlockTheme_searchViewEditQuery = 36;
			
			public static int SherlockTheme_searchViewEditQueryBackground = 37;
			
			public static int SherlockTheme_searchViewGoIcon = 33;
			
			public static int SherlockTheme_searchViewSearchIcon = 34;
			
			public static int SherlockTheme_searchViewTextField = 38;
			
			public static int SherlockTheme_searchViewTextFieldRight = 39;
			
			public static int SherlockTheme_searchViewVoiceIcon = 35;
			
			public static int SherlockTheme_selectableItemBackground = 20;
			
			public static int SherlockTheme_spinnerDropDownItemStyle = 29;
			
			public static int SherlockTheme_spinnerItemStyle = 28;
			
			public static int SherlockTheme_textAppearanceLargePopupMenu = 22;
			
			public static int SherlockTheme_textAppearanceListItemSmall = 47;
			
			public static int SherlockTheme_textAppearanceSearchResultSubtitle = 43;
			
			public static int SherlockTheme_textAppearanceSearchResultTitle = 42;
			
			public static int SherlockTheme_textAppearanceSmall = 24;
			
			public static int SherlockTheme_textAppearanceSmallPopupMenu = 23;
			
			public static int SherlockTheme_textColorPrimary = 25;
			
			public static int SherlockTheme_textColorPrimaryDisableOnly = 26;
			
			public static int SherlockTheme_textColorPrimaryInverse = 27;
			
			public static int SherlockTheme_textColorSearchUrl = 40;
			
			public static int SherlockTheme_windowActionBar = 59;
			
			public static int SherlockTheme_windowActionBarOverlay = 60;
			
			public static int SherlockTheme_windowActionModeOverlay = 61;
			
			public static int SherlockTheme_windowContentOverlay = 21;
			
			public static int SherlockTheme_windowMinWidthMajor = 48;
			
			public static int SherlockTheme_windowMinWidthMinor = 49;
			
			public static int SherlockTheme_windowNoTitle = 58;
			
			public static int SherlockTheme_windowSplitActionBar = 62;
			
			public static int[] SherlockView = new int[] {
					16842970};
			
			public static int SherlockView_android_focusable = 0;
			
			static Styleable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
