/*
 * Holds tutorial strings as inline defaults: one each for the PvPClan, Clan and Endless modes,
 * then one per level from level_1 to level_160. The class has no logic of its own. The empty
 * constructor yields every default value. Because the class is marked Serializable and its fields
 * are public, a serializer that matches by field name can read or replace each entry through its
 * exact name.
 */
using System;

[Serializable]
public class Tutorial
{
	/// <summary>
	/// The three mode entries come first and use PascalCase names, unlike the level_N pattern
	/// below. A serialized key must match each spelling exactly, including the capital P at both
	/// ends of PvPClan.
	/// </summary>
	public string PvPClan = "https://youtu.be/4hf0dkKFzNY";

	/// <summary>
	/// Clan and PvPClan are separate fields with separate values, so changing one leaves the other
	/// as it is.
	/// </summary>
	public string Clan = "https://youtu.be/GVpo8WmA73U";

	/// <summary>
	/// Endless is a mode entry, not a level; it sits outside the numbered range, so no level number
	/// reaches it.
	/// </summary>
	public string Endless = "https://youtu.be/xoC1c7SZfMg";

	/// <summary>
	/// Levels start at 1, not 0, and there is no level_0 field. A level number n maps to the field
	/// named level_ followed by n, so level 1 is this entry.
	/// </summary>
	public string level_1 = "https://youtu.be/b6NagjtKpKI";

	public string level_2 = "https://youtu.be/SNvYa3gZXJU";

	public string level_3 = "https://youtu.be/Kh2FaDEafEs";

	public string level_4 = "https://youtu.be/1nIsMgKDJZ4";

	public string level_5 = "https://youtu.be/WrNeZux231w";

	public string level_6 = "https://youtu.be/QcdP9K4MkFI";

	public string level_7 = "https://youtu.be/m5AjSIwWxNU";

	public string level_8 = "https://youtu.be/r2VVAaRnNiU";

	public string level_9 = "https://youtu.be/KyrvPLsuuI0";

	/// <summary>
	/// Numbering rises by one with no gaps from level_1 through level_160, so each level in that
	/// range has exactly one entry.
	/// </summary>
	public string level_10 = "https://youtu.be/jsthQfl7jxU";

	public string level_11 = "https://youtu.be/T1RStL0eTj8";

	public string level_12 = "https://youtu.be/WWITE_1bK6o";

	public string level_13 = "https://youtu.be/_EHieu7hhjc";

	public string level_14 = "https://youtu.be/qNKW3i3_leA";

	public string level_15 = "https://youtu.be/h5xwjbU-WOI";

	public string level_16 = "https://youtu.be/toPQYO6i76c";

	public string level_17 = "https://youtu.be/1naaf_wn5qw";

	public string level_18 = "https://youtu.be/B-FfY7RFDOo";

	public string level_19 = "https://youtu.be/P_XOo9Vgk8M";

	public string level_20 = "https://youtu.be/yzHRlVcLr2A";

	public string level_21 = "https://youtu.be/eXZz_-8Ov18";

	public string level_22 = "https://youtu.be/pj-Ukz3-QUE";

	public string level_23 = "https://youtu.be/ncdF8WK7V6w";

	public string level_24 = "https://youtu.be/6oVc2792Cdw";

	public string level_25 = "https://youtu.be/2C_r2-S_W1s";

	public string level_26 = "https://youtu.be/VHxo1oiHZSo";

	public string level_27 = "https://youtu.be/uB6Vjuo2bdk";

	public string level_28 = "https://youtu.be/fLqEAmJcox4";

	public string level_29 = "https://youtu.be/eAIxfd1Z76I";

	public string level_30 = "https://youtu.be/80T-mLTJUCI";

	public string level_31 = "https://youtu.be/wOC0op1KIjQ";

	public string level_32 = "https://youtu.be/QeWkp0Z3zxI";

	public string level_33 = "https://youtu.be/v26jn-szvUs";

	public string level_34 = "https://youtu.be/CWnnqz-0_pE";

	public string level_35 = "https://youtu.be/Eff_pqRDC7U";

	public string level_36 = "https://youtu.be/SOIwZisM3Xs";

	public string level_37 = "https://youtu.be/gDMDQL631K8";

	public string level_38 = "https://youtu.be/ktKWt7-0L_Y";

	public string level_39 = "https://youtu.be/cqJTGBTDmoM";

	public string level_40 = "https://youtu.be/qRl33jMy84k";

	public string level_41 = "https://youtu.be/okFYQHSMODM";

	public string level_42 = "https://youtu.be/7LRuLWDuO8E";

	public string level_43 = "https://youtu.be/RkfOB6bQu5Q";

	public string level_44 = "https://youtu.be/udNhNQUlrWI";

	public string level_45 = "https://youtu.be/kYrVezh9ax4";

	public string level_46 = "https://youtu.be/KEQdFm6O-F4";

	public string level_47 = "https://youtu.be/k-FcCMO9R7w";

	public string level_48 = "https://youtu.be/cMe4LqsogPc";

	public string level_49 = "https://youtu.be/jzeFwhucEpM";

	public string level_50 = "https://youtu.be/GGY5xHKVRYE";

	public string level_51 = "https://youtu.be/6WFhi4ZHMXA";

	public string level_52 = "https://youtu.be/495k7zYAn6o";

	/// <summary>
	/// Each entry is a separate field, not an array element, so there is no Length or index to loop
	/// over. Reaching entry n takes its exact field name, and nothing here checks a number against
	/// the range 1 to 160.
	/// </summary>
	public string level_53 = "https://youtu.be/oxzfagViFzA";

	public string level_54 = "https://youtu.be/wSPMm3s3fPE";

	public string level_55 = "https://youtu.be/X1VN1dQ_lw4";

	public string level_56 = "https://youtu.be/ImLgIpYRZAE";

	public string level_57 = "https://youtu.be/IwjAcSNxWsg";

	public string level_58 = "https://youtu.be/UZie_7LdgaY";

	public string level_59 = "https://youtu.be/Yqtg9zgVud8";

	public string level_60 = "https://youtu.be/jYr1FYFn4m0";

	public string level_61 = "https://youtu.be/HiFWc0n31nQ";

	public string level_62 = "https://youtu.be/TcqW3EiRcTk";

	public string level_63 = "https://youtu.be/prfO2BJRob8";

	public string level_64 = "https://youtu.be/jKlUxsnuFrU";

	public string level_65 = "https://youtu.be/5g6hfOCv6K4";

	public string level_66 = "https://youtu.be/i9bzk-okbNk";

	public string level_67 = "https://youtu.be/TyMe4B5VfDw";

	public string level_68 = "https://youtu.be/8y-lmWmi2uk";

	public string level_69 = "https://youtu.be/MZX9OOjvJ7k";

	public string level_70 = "https://youtu.be/vIM-SPh8I4U";

	public string level_71 = "https://youtu.be/YuC8nQ_YFl8";

	public string level_72 = "https://youtu.be/rjlVVah3qM8";

	public string level_73 = "https://youtu.be/B3UkHdbO830";

	public string level_74 = "https://youtu.be/gB4hxRID7io";

	public string level_75 = "https://youtu.be/6fxP1N_3J4s";

	public string level_76 = "https://youtu.be/B6N6pe2_gt0";

	public string level_77 = "https://youtu.be/k5KBJC0z8lM";

	public string level_78 = "https://youtu.be/frGoUbzenGQ";

	public string level_79 = "https://youtu.be/9qVMbe_cGrU";

	/// <summary>
	/// Entries are ordinary mutable public strings, so code holding a Tutorial instance can replace
	/// a level's value at run time; the inline value is only where it starts.
	/// </summary>
	public string level_80 = "https://youtu.be/ONTtnSM3efU";

	public string level_81 = "https://youtu.be/9IAXg0Rbz-k";

	public string level_82 = "https://youtu.be/4k7sT6tZKhc";

	public string level_83 = "https://youtu.be/KIiI678npiM";

	public string level_84 = "https://youtu.be/gi5hddh8EeY";

	public string level_85 = "https://youtu.be/aOARNJCTNw0";

	public string level_86 = "https://youtu.be/O_SdoYr16IE";

	public string level_87 = "https://youtu.be/iJiQ6LljgsE";

	public string level_88 = "https://youtu.be/tW_1dikgBjc";

	public string level_89 = "https://youtu.be/tz2PyAbKpck";

	public string level_90 = "https://youtu.be/lfOxb8Z-vhU";

	public string level_91 = "https://youtu.be/UgyKtppLAvc";

	public string level_92 = "https://youtu.be/FcynAVqi8a8";

	public string level_93 = "https://youtu.be/2md4lgXAf4k";

	public string level_94 = "https://youtu.be/y9W2eyyC2RY";

	public string level_95 = "https://youtu.be/ecqh4Imx7p0";

	public string level_96 = "https://youtu.be/nQyQSkz5s10";

	public string level_97 = "https://youtu.be/_ykMLhg1oUE";

	public string level_98 = "https://youtu.be/8T6Pu67mrWE";

	public string level_99 = "https://youtu.be/tURcm_e_f2E";

	public string level_100 = "https://youtu.be/07mRZBhrPpE";

	/// <summary>
	/// Names carry plain decimal numbers without padding, so level 100 is level_100 and not
	/// level_0100.
	/// </summary>
	public string level_101 = "https://youtu.be/GkSZMZFuNiw";

	public string level_102 = "https://youtu.be/cuY55Lz_vxU";

	public string level_103 = "https://youtu.be/9mMO3BcKsOc";

	public string level_104 = "https://youtu.be/-FBUckLYYNM";

	public string level_105 = "https://youtu.be/Pm5N2zd_vlM";

	public string level_106 = "https://youtu.be/rF-2nbVbVcs";

	public string level_107 = "https://youtu.be/7XLe4TM3aUA";

	public string level_108 = "https://youtu.be/L9Q9ZHsMWIY";

	public string level_109 = "https://youtu.be/Pc7wBopqZBY";

	public string level_110 = "https://youtu.be/PRRl4NpG_IQ";

	public string level_111 = "https://youtu.be/dVGS51H4HTw";

	public string level_112 = "https://youtu.be/WPqMpg0KiTc";

	public string level_113 = "https://youtu.be/vD3qlHUk1xk";

	public string level_114 = "https://youtu.be/M1tyucR2NqY";

	public string level_115 = "https://youtu.be/GJrbxTgbMSE";

	public string level_116 = "https://youtu.be/xXG2A-ig7yM";

	public string level_117 = "https://youtu.be/LSPE0IMlMog";

	public string level_118 = "https://youtu.be/kDmBqHLK3Ms";

	public string level_119 = "https://youtu.be/lNoUnTn8zFI";

	public string level_120 = "https://youtu.be/jXirD6PtyiE";

	public string level_121 = "https://youtu.be/6eYHb22kmkQ";

	public string level_122 = "https://youtu.be/iNdtAL6gWD4";

	public string level_123 = "https://youtu.be/6XWoRkxRoUQ";

	public string level_124 = "https://youtu.be/bWtS4RFx_Qk";

	public string level_125 = "https://youtu.be/8tffBJhl9MQ";

	public string level_126 = "https://youtu.be/KDFKRw2VeO0";

	public string level_127 = "https://youtu.be/gcRqJUiYWwY";

	public string level_128 = "https://youtu.be/lgPvKaXykFQ";

	public string level_129 = "https://youtu.be/ixCCH-lNkbM";

	public string level_130 = "https://youtu.be/vxTyTn9wjvc";

	public string level_131 = "https://youtu.be/E5dbCrvq5Q4";

	public string level_132 = "https://youtu.be/g9wIkO9WwkQ";

	public string level_133 = "https://youtu.be/hBxqErjD_Ow";

	public string level_134 = "https://youtu.be/dcepmGYHHeM";

	public string level_135 = "https://youtu.be/N8c5w_jCQv0";

	public string level_136 = "https://youtu.be/NooI0qX7tro";

	public string level_137 = "https://youtu.be/eOL_jrs8YRg";

	public string level_138 = "https://youtu.be/E_utUVuPBcY";

	public string level_139 = "https://youtu.be/DUG8XSNLZ9E";

	public string level_140 = "https://youtu.be/2-DJPI_1ezk";

	public string level_141 = "https://youtu.be/SgbRDDp33Kc";

	public string level_142 = "https://youtu.be/QgNmPMq2KNA";

	public string level_143 = "https://youtu.be/RcN3YpFGeHw";

	public string level_144 = "https://youtu.be/NropFr4sg0Y";

	public string level_145 = "https://youtu.be/dr0ZgIArMHc";

	public string level_146 = "https://youtu.be/ZW66hxTy9j8";

	public string level_147 = "https://youtu.be/Xk0x8AeSJj4";

	public string level_148 = "https://youtu.be/GrSRIsDwgoc";

	public string level_149 = "https://youtu.be/c72UW77qPZc";

	public string level_150 = "https://youtu.be/15Gl1Yb6h3s";

	public string level_151 = "https://youtu.be/l5Q-wawlx44";

	public string level_152 = "https://youtu.be/OT8nwhrmJl4";

	/// <summary>
	/// Levels 153 to 160 all hold one identical string, unlike the entries above them. These eight
	/// are still separate fields, so assigning a new value to one leaves the other seven unchanged.
	/// </summary>
	public string level_153 = "https://www.youtube.com/channel/EXAMPLE_CHANNEL";

	public string level_154 = "https://www.youtube.com/channel/EXAMPLE_CHANNEL";

	public string level_155 = "https://www.youtube.com/channel/EXAMPLE_CHANNEL";

	public string level_156 = "https://www.youtube.com/channel/EXAMPLE_CHANNEL";

	public string level_157 = "https://www.youtube.com/channel/EXAMPLE_CHANNEL";

	public string level_158 = "https://www.youtube.com/channel/EXAMPLE_CHANNEL";

	public string level_159 = "https://www.youtube.com/channel/EXAMPLE_CHANNEL";

	/// <summary>
	/// level_160 is the highest level with an entry. Supporting a higher level takes a new field in
	/// the same pattern, such as level_161, with its own default.
	/// </summary>
	public string level_160 = "https://www.youtube.com/channel/EXAMPLE_CHANNEL";

	/// <summary>
	/// The empty body adds nothing, because C# runs every field initializer before it. A new
	/// Tutorial therefore already holds all the defaults. A serializer that builds the object
	/// through this constructor and then sets only the keys it finds leaves the rest at those
	/// defaults.
	/// </summary>
	public Tutorial()
	{
	}
}
