/*
 * Requests the tutorial configuration, parses its JSON into a Tutorial and copies the per-level
 * video links plus the Endless, Clan and PvPClan entries into GAMESTATE. Request only posts.
 * Process runs on the response and always calls RawUrl, so GAMESTATE is overwritten even when the
 * server reports a failure.
 */
using BraroTo.Message.Impl.Ext;
using UnityEngine;

public class TutorialRequest : RequestBehaviour<GetTutorialRequest,GetTutorialResponse>
{
	/// <summary>
	/// Sends an empty request; no parameters identify the user or level.
	/// </summary>
	public void Request(){
		var request = new GetTutorialRequest ();
		PostRequest (request, 3, 1);
	}

	public override void OnError (string error)
	{
		// Only the base handling runs, and GAMESTATE.Url is left as it was.
		base.OnError (error);
	}

	public override void Process (GetTutorialResponse data)
	{
        // Starts from a freshly constructed Tutorial so RawUrl always has an object to read; when
        // status is not 0, its field values are what gets written.
        Tutorial tut = new Tutorial();
        // Only status 0 parses the JSON; any other value skips parsing but not the copy below.
        if(data.status==0)
        {
            // JsonUtility fills public fields whose names match JSON keys; keys absent from
            // data.json leave the fields at their constructed values.
            tut = JsonUtility.FromJson<Tutorial>(data.json);
        }
        RawUrl(tut);
    }
    /// <summary>
    /// Copies fields into fixed slots: level_n goes to Url[n - 1], so level_1 lands in Url[0] and
    /// level_140 in Url[139], and Endless takes Url[140]. GAMESTATE.Url must hold at least 141
    /// entries, or an assignment throws IndexOutOfRangeException partway through, leaving the
    /// earlier slots already updated.
    /// </summary>
    void RawUrl(Tutorial data)
    {
        // Indexes 0 to 49 take level_1 to level_50.
        GAMESTATE.Url[0] = data.level_1;
        GAMESTATE.Url[1] = data.level_2;
        GAMESTATE.Url[2] = data.level_3;
        GAMESTATE.Url[3] = data.level_4;
        GAMESTATE.Url[4] = data.level_5;
        GAMESTATE.Url[5] = data.level_6;
        GAMESTATE.Url[6] = data.level_7;
        GAMESTATE.Url[7] = data.level_8;
        GAMESTATE.Url[8] = data.level_9;
        GAMESTATE.Url[9] = data.level_10;
        GAMESTATE.Url[10] = data.level_11;
        GAMESTATE.Url[11] = data.level_12;
        GAMESTATE.Url[12] = data.level_13;
        GAMESTATE.Url[13] = data.level_14;
        GAMESTATE.Url[14] = data.level_15;
        GAMESTATE.Url[15] = data.level_16;
        GAMESTATE.Url[16] = data.level_17;
        GAMESTATE.Url[17] = data.level_18;
        GAMESTATE.Url[18] = data.level_19;
        GAMESTATE.Url[19] = data.level_20;
        GAMESTATE.Url[20] = data.level_21;
        GAMESTATE.Url[21] = data.level_22;
        GAMESTATE.Url[22] = data.level_23;
        GAMESTATE.Url[23] = data.level_24;
        GAMESTATE.Url[24] = data.level_25;
        GAMESTATE.Url[25] = data.level_26;
        GAMESTATE.Url[26] = data.level_27;
        GAMESTATE.Url[27] = data.level_28;
        GAMESTATE.Url[28] = data.level_29;
        GAMESTATE.Url[29] = data.level_30;
        GAMESTATE.Url[30] = data.level_31;
        GAMESTATE.Url[31] = data.level_32;
        GAMESTATE.Url[32] = data.level_33;
        GAMESTATE.Url[33] = data.level_34;
        GAMESTATE.Url[34] = data.level_35;
        GAMESTATE.Url[35] = data.level_36;
        GAMESTATE.Url[36] = data.level_37;
        GAMESTATE.Url[37] = data.level_38;
        GAMESTATE.Url[38] = data.level_39;
        GAMESTATE.Url[39] = data.level_40;
        GAMESTATE.Url[40] = data.level_41;
        GAMESTATE.Url[41] = data.level_42;
        GAMESTATE.Url[42] = data.level_43;
        GAMESTATE.Url[43] = data.level_44;
        GAMESTATE.Url[44] = data.level_45;
        GAMESTATE.Url[45] = data.level_46;
        GAMESTATE.Url[46] = data.level_47;
        GAMESTATE.Url[47] = data.level_48;
        GAMESTATE.Url[48] = data.level_49;
        GAMESTATE.Url[49] = data.level_50;

        // The same offset continues: level_51 through level_60 fill Url[50] through Url[59].
        GAMESTATE.Url[50] = data.level_51;
        GAMESTATE.Url[51] = data.level_52;
        GAMESTATE.Url[52] = data.level_53;
        GAMESTATE.Url[53] = data.level_54;
        GAMESTATE.Url[54] = data.level_55;
        GAMESTATE.Url[55] = data.level_56;
        GAMESTATE.Url[56] = data.level_57;
        GAMESTATE.Url[57] = data.level_58;
        GAMESTATE.Url[58] = data.level_59;
        GAMESTATE.Url[59] = data.level_60;

        // level_61 to level_70 fill Url[60] to Url[69].
        GAMESTATE.Url[60] = data.level_61;
        GAMESTATE.Url[61] = data.level_62;
        GAMESTATE.Url[62] = data.level_63;
        GAMESTATE.Url[63] = data.level_64;
        GAMESTATE.Url[64] = data.level_65;
        GAMESTATE.Url[65] = data.level_66;
        GAMESTATE.Url[66] = data.level_67;
        GAMESTATE.Url[67] = data.level_68;
        GAMESTATE.Url[68] = data.level_69;
        GAMESTATE.Url[69] = data.level_70;

        GAMESTATE.Url[70] = data.level_71;
        GAMESTATE.Url[71] = data.level_72;
        GAMESTATE.Url[72] = data.level_73;
        GAMESTATE.Url[73] = data.level_74;
        GAMESTATE.Url[74] = data.level_75;
        GAMESTATE.Url[75] = data.level_76;
        GAMESTATE.Url[76] = data.level_77;
        GAMESTATE.Url[77] = data.level_78;
        GAMESTATE.Url[78] = data.level_79;
        GAMESTATE.Url[79] = data.level_80;

        GAMESTATE.Url[80] = data.level_81;
        GAMESTATE.Url[81] = data.level_82;
        GAMESTATE.Url[82] = data.level_83;
        GAMESTATE.Url[83] = data.level_84;
        GAMESTATE.Url[84] = data.level_85;
        GAMESTATE.Url[85] = data.level_86;
        GAMESTATE.Url[86] = data.level_87;
        GAMESTATE.Url[87] = data.level_88;
        GAMESTATE.Url[88] = data.level_89;
        GAMESTATE.Url[89] = data.level_90;

        GAMESTATE.Url[90] = data.level_91;
        GAMESTATE.Url[91] = data.level_92;
        GAMESTATE.Url[92] = data.level_93;
        GAMESTATE.Url[93] = data.level_94;
        GAMESTATE.Url[94] = data.level_95;
        GAMESTATE.Url[95] = data.level_96;
        GAMESTATE.Url[96] = data.level_97;
        GAMESTATE.Url[97] = data.level_98;
        GAMESTATE.Url[98] = data.level_99;
        GAMESTATE.Url[99] = data.level_100;

        // From here the index passes 99; e.g. level_101 writes Url[100], still one below its level
        // number.
        GAMESTATE.Url[100] = data.level_101;
        GAMESTATE.Url[101] = data.level_102;
        GAMESTATE.Url[102] = data.level_103;
        GAMESTATE.Url[103] = data.level_104;
        GAMESTATE.Url[104] = data.level_105;
        GAMESTATE.Url[105] = data.level_106;
        GAMESTATE.Url[106] = data.level_107;
        GAMESTATE.Url[107] = data.level_108;
        GAMESTATE.Url[108] = data.level_109;
        GAMESTATE.Url[109] = data.level_110;

        GAMESTATE.Url[110] = data.level_111;
        GAMESTATE.Url[111] = data.level_112;
        GAMESTATE.Url[112] = data.level_113;
        GAMESTATE.Url[113] = data.level_114;
        GAMESTATE.Url[114] = data.level_115;
        GAMESTATE.Url[115] = data.level_116;
        GAMESTATE.Url[116] = data.level_117;
        GAMESTATE.Url[117] = data.level_118;
        GAMESTATE.Url[118] = data.level_119;
        GAMESTATE.Url[119] = data.level_120;

        GAMESTATE.Url[120] = data.level_121;
        GAMESTATE.Url[121] = data.level_122;
        GAMESTATE.Url[122] = data.level_123;
        GAMESTATE.Url[123] = data.level_124;
        GAMESTATE.Url[124] = data.level_125;
        GAMESTATE.Url[125] = data.level_126;
        GAMESTATE.Url[126] = data.level_127;
        GAMESTATE.Url[127] = data.level_128;
        GAMESTATE.Url[128] = data.level_129;
        GAMESTATE.Url[129] = data.level_130;

        // The numbered levels stop at level_140, written to Url[139], directly before the Endless
        // slot.
        GAMESTATE.Url[130] = data.level_131;
        GAMESTATE.Url[131] = data.level_132;
        GAMESTATE.Url[132] = data.level_133;
        GAMESTATE.Url[133] = data.level_134;
        GAMESTATE.Url[134] = data.level_135;
        GAMESTATE.Url[135] = data.level_136;
        GAMESTATE.Url[136] = data.level_137;
        GAMESTATE.Url[137] = data.level_138;
        GAMESTATE.Url[138] = data.level_139;
        GAMESTATE.Url[139] = data.level_140;

        // Endless is not a numbered level but shares the same array, at index 140.
        GAMESTATE.Url[140] = data.Endless;
        // The clan and clan-PvP entries go to their own GAMESTATE fields rather than to Url.
        GAMESTATE.videoClan = data.Clan;
        GAMESTATE.videoPvPClan = data.PvPClan;
    }
}
