/*
 * Loads six colour variants of every team-coloured texture when the component wakes, then switches
 * a fixed set of 25 shared materials between those variants on request. Awake runs the six Load
 * methods, and each one fills that colour's 25 Texture fields from the Resources paths held in the
 * constants. A public Choose method for one colour copies its 25 textures into the main texture of
 * the materials assigned in the Inspector. UnloadOtherColors reads the team colour string from
 * GlobalManager and releases the five sets that do not match it, so it has to run after Awake has
 * loaded them.
 */
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours.Managers;

/// <summary>
/// Awake runs only after this component is attached to a GameObject in a loaded scene. Until then
/// every texture field is null. The imported managers namespace is used only for GlobalManager in
/// UnloadOtherColors. Every Choose method writes to shared Material references rather than to
/// per-renderer material instances, so each renderer that uses one of these materials changes
/// colour at the same moment.
/// </summary>
public class ColorTextureLoaderManager : MonoBehaviour
{
    //CONSTANTS
    const string TEXTURE_PLAYER_LOW_POLY_BIKE_BLUE = "Textures/Bikes/LowPoly/Bike_LOW-Player_Blue";
    /// <summary>
    /// Each path is relative to a Resources folder and has no file extension, which is the form
    /// Resources.Load expects. The low-poly player textures put the colour in title case after a
    /// hyphen ("-Green"). Most of the other groups use an upper-case suffix after an underscore
    /// ("_GREEN"), so a path for a new colour has to copy its own group's pattern exactly.
    /// </summary>
    const string TEXTURE_PLAYER_LOW_POLY_BIKE_GREEN = "Textures/Bikes/LowPoly/Bike_LOW-Player_Green";
    const string TEXTURE_PLAYER_LOW_POLY_BIKE_ORANGE = "Textures/Bikes/LowPoly/Bike_LOW-Player_Orange";
    const string TEXTURE_PLAYER_LOW_POLY_BIKE_PINK = "Textures/Bikes/LowPoly/Bike_LOW-Player_Pink";
    const string TEXTURE_PLAYER_LOW_POLY_BIKE_RED = "Textures/Bikes/LowPoly/Bike_LOW-Player_Red";
    const string TEXTURE_PLAYER_LOW_POLY_BIKE_YELLOW = "Textures/Bikes/LowPoly/Bike_LOW-Player_Yellow";
    /// <summary>
    /// The low-poly rider textures come in two series, Player1 and Player2, with six colours each.
    /// The three low-poly constant groups together give 18 paths. These match the 18 low-poly
    /// fields declared below and the three low-poly material slots, one slot per series.
    /// </summary>
    const string TEXTURE_PLAYER_LOW_POLY_RIDER1_BLUE = "Textures/Riders/LowPoly/Rider_LOW-Player1-Blue";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER1_GREEN = "Textures/Riders/LowPoly/Rider_LOW-Player1-Green";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER1_ORANGE = "Textures/Riders/LowPoly/Rider_LOW-Player1-Orange";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER1_PINK = "Textures/Riders/LowPoly/Rider_LOW-Player1-Pink";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER1_RED = "Textures/Riders/LowPoly/Rider_LOW-Player1-Red";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER1_YELLOW = "Textures/Riders/LowPoly/Rider_LOW-Player1-Yellow";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER2_BLUE = "Textures/Riders/LowPoly/Rider_LOW-Player2-Blue";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER2_GREEN = "Textures/Riders/LowPoly/Rider_LOW-Player2-Green";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER2_ORANGE = "Textures/Riders/LowPoly/Rider_LOW-Player2-Orange";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER2_PINK = "Textures/Riders/LowPoly/Rider_LOW-Player2-Pink";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER2_RED = "Textures/Riders/LowPoly/Rider_LOW-Player2-Red";
    const string TEXTURE_PLAYER_LOW_POLY_RIDER2_YELLOW = "Textures/Riders/LowPoly/Rider_LOW-Player2-Yellow";

    /// <summary>
    /// Seven bike-body groups follow, one per make, with six colours each, for 42 paths in total.
    /// Each group feeds exactly one body material. A colour added here needs the same suffix in all
    /// seven folders, because every Load method reads one path from each of these groups.
    /// </summary>
    const string TEXTURE_KAWASAKI_BLUE = "Textures/Bikes/Kawasaki/TEX_Kawasaki_ZX10-RR_MainBody_BLUE";
    const string TEXTURE_KAWASAKI_GREEN = "Textures/Bikes/Kawasaki/TEX_Kawasaki_ZX10-RR_MainBody_GREEN";
    const string TEXTURE_KAWASAKI_ORANGE = "Textures/Bikes/Kawasaki/TEX_Kawasaki_ZX10-RR_MainBody_ORANGE";
    const string TEXTURE_KAWASAKI_PINK = "Textures/Bikes/Kawasaki/TEX_Kawasaki_ZX10-RR_MainBody_PINK";
    const string TEXTURE_KAWASAKI_RED = "Textures/Bikes/Kawasaki/TEX_Kawasaki_ZX10-RR_MainBody_RED";
    const string TEXTURE_KAWASAKI_YELLOW = "Textures/Bikes/Kawasaki/TEX_Kawasaki_ZX10-RR_MainBody_YELLOW";

    /// <summary>
    /// The file names in this group carry no model segment between the make and "MainBody". The
    /// path therefore cannot be built by reusing another group's pattern; the literal has to match
    /// the file on disk.
    /// </summary>
    const string TEXTURE_DUCATI_BLUE = "Textures/Bikes/Ducati/TEX_Ducati_MainBody_BLUE";
    const string TEXTURE_DUCATI_GREEN = "Textures/Bikes/Ducati/TEX_Ducati_MainBody_GREEN";
    const string TEXTURE_DUCATI_ORANGE = "Textures/Bikes/Ducati/TEX_Ducati_MainBody_ORANGE";
    const string TEXTURE_DUCATI_PINK = "Textures/Bikes/Ducati/TEX_Ducati_MainBody_PINK";
    const string TEXTURE_DUCATI_RED = "Textures/Bikes/Ducati/TEX_Ducati_MainBody_RED";
    const string TEXTURE_DUCATI_YELLOW = "Textures/Bikes/Ducati/TEX_Ducati_MainBody_YELLOW";

    const string TEXTURE_YAMAHA_BLUE = "Textures/Bikes/Yamaha/TEX_Yamaha_MainBody_BLUE";
    const string TEXTURE_YAMAHA_GREEN = "Textures/Bikes/Yamaha/TEX_Yamaha_MainBody_GREEN";
    const string TEXTURE_YAMAHA_ORANGE = "Textures/Bikes/Yamaha/TEX_Yamaha_MainBody_ORANGE";
    const string TEXTURE_YAMAHA_PINK = "Textures/Bikes/Yamaha/TEX_Yamaha_MainBody_PINK";
    const string TEXTURE_YAMAHA_RED = "Textures/Bikes/Yamaha/TEX_Yamaha_MainBody_RED";
    const string TEXTURE_YAMAHA_YELLOW = "Textures/Bikes/Yamaha/TEX_Yamaha_MainBody_YELLOW";

    /// <summary>
    /// Resources.Load matches these names exactly, hyphens included, so the model segment inside
    /// the name has to match the asset file character for character.
    /// </summary>
    const string TEXTURE_APRILIA_BLUE = "Textures/Bikes/Aprilia/TEX_Aprilia_RSV-4_MainBody_BLUE";
    const string TEXTURE_APRILIA_GREEN = "Textures/Bikes/Aprilia/TEX_Aprilia_RSV-4_MainBody_GREEN";
    const string TEXTURE_APRILIA_ORANGE = "Textures/Bikes/Aprilia/TEX_Aprilia_RSV-4_MainBody_ORANGE";
    const string TEXTURE_APRILIA_PINK = "Textures/Bikes/Aprilia/TEX_Aprilia_RSV-4_MainBody_PINK";
    const string TEXTURE_APRILIA_RED = "Textures/Bikes/Aprilia/TEX_Aprilia_RSV-4_MainBody_RED";
    const string TEXTURE_APRILIA_YELLOW = "Textures/Bikes/Aprilia/TEX_Aprilia_RSV-4_MainBody_YELLOW";

    const string TEXTURE_BMW_BLUE = "Textures/Bikes/BMW/TEX_BMW_S1000-RR_MainBody_BLUE";
    const string TEXTURE_BMW_GREEN = "Textures/Bikes/BMW/TEX_BMW_S1000-RR_MainBody_GREEN";
    const string TEXTURE_BMW_ORANGE = "Textures/Bikes/BMW/TEX_BMW_S1000-RR_MainBody_ORANGE";
    const string TEXTURE_BMW_PINK = "Textures/Bikes/BMW/TEX_BMW_S1000-RR_MainBody_PINK";
    const string TEXTURE_BMW_RED = "Textures/Bikes/BMW/TEX_BMW_S1000-RR_MainBody_RED";
    const string TEXTURE_BMW_YELLOW = "Textures/Bikes/BMW/TEX_BMW_S1000-RR_MainBody_YELLOW";

    /// <summary>
    /// This group names its texture "MainParts" rather than "MainBody". The string has to follow
    /// the asset as it is named on disk, even though the field and material that receive it follow
    /// the body naming used by the other makes.
    /// </summary>
    const string TEXTURE_HONDA_BLUE = "Textures/Bikes/Honda/TEX_Honda_CBR1000-RR_MainParts_BLUE";
    const string TEXTURE_HONDA_GREEN = "Textures/Bikes/Honda/TEX_Honda_CBR1000-RR_MainParts_GREEN";
    const string TEXTURE_HONDA_ORANGE = "Textures/Bikes/Honda/TEX_Honda_CBR1000-RR_MainParts_ORANGE";
    const string TEXTURE_HONDA_PINK = "Textures/Bikes/Honda/TEX_Honda_CBR1000-RR_MainParts_PINK";
    const string TEXTURE_HONDA_RED = "Textures/Bikes/Honda/TEX_Honda_CBR1000-RR_MainParts_RED";
    const string TEXTURE_HONDA_YELLOW = "Textures/Bikes/Honda/TEX_Honda_CBR1000-RR_MainParts_YELLOW";

    /// <summary>
    /// In this group the model segment runs straight into "MainBody" with no underscore between
    /// them. As with every path here, Resources.Load is given the literal string, so the constant
    /// and the file name must agree exactly.
    /// </summary>
    const string TEXTURE_MVAGUSTA_BLUE = "Textures/Bikes/MVAgusta/TEX_MVAgusta_F-4RRMainBody_BLUE";
    const string TEXTURE_MVAGUSTA_GREEN = "Textures/Bikes/MVAgusta/TEX_MVAgusta_F-4RRMainBody_GREEN";
    const string TEXTURE_MVAGUSTA_ORANGE = "Textures/Bikes/MVAgusta/TEX_MVAgusta_F-4RRMainBody_ORANGE";
    const string TEXTURE_MVAGUSTA_PINK = "Textures/Bikes/MVAgusta/TEX_MVAgusta_F-4RRMainBody_PINK";
    const string TEXTURE_MVAGUSTA_RED = "Textures/Bikes/MVAgusta/TEX_MVAgusta_F-4RRMainBody_RED";
    const string TEXTURE_MVAGUSTA_YELLOW = "Textures/Bikes/MVAgusta/TEX_MVAgusta_F-4RRMainBody_YELLOW";

    /// <summary>
    /// The garage group has four sets: team cover, two banners and tools. Each set holds six
    /// colours and feeds one material. A worked path: the tools red constant makes Resources.Load
    /// look for an asset at Resources/Textures/Garage/TEX_GarageTools_RED, with any image
    /// extension.
    /// </summary>
    const string TEXTURE_GARAGE_COVER_BLUE = "Textures/Garage/TEX_GarageTeamCover_BLUE";
    const string TEXTURE_GARAGE_COVER_GREEN = "Textures/Garage/TEX_GarageTeamCover_GREEN";
    const string TEXTURE_GARAGE_COVER_ORANGE = "Textures/Garage/TEX_GarageTeamCover_ORANGE";
    const string TEXTURE_GARAGE_COVER_PINK = "Textures/Garage/TEX_GarageTeamCover_PINK";
    const string TEXTURE_GARAGE_COVER_RED = "Textures/Garage/TEX_GarageTeamCover_RED";
    const string TEXTURE_GARAGE_COVER_YELLOW = "Textures/Garage/TEX_GarageTeamCover_YELLOW";

    const string TEXTURE_GARAGE_BANNER1_BLUE = "Textures/Garage/TEX_GarageTeamBanner_1_BLUE";
    const string TEXTURE_GARAGE_BANNER1_GREEN = "Textures/Garage/TEX_GarageTeamBanner_1_GREEN";
    const string TEXTURE_GARAGE_BANNER1_ORANGE = "Textures/Garage/TEX_GarageTeamBanner_1_ORANGE";
    const string TEXTURE_GARAGE_BANNER1_PINK = "Textures/Garage/TEX_GarageTeamBanner_1_PINK";
    const string TEXTURE_GARAGE_BANNER1_RED = "Textures/Garage/TEX_GarageTeamBanner_1_RED";
    const string TEXTURE_GARAGE_BANNER1_YELLOW = "Textures/Garage/TEX_GarageTeamBanner_1_YELLOW";

    const string TEXTURE_GARAGE_BANNER2_BLUE = "Textures/Garage/TEX_GarageTeamBanner_2_BLUE";
    const string TEXTURE_GARAGE_BANNER2_GREEN = "Textures/Garage/TEX_GarageTeamBanner_2_GREEN";
    const string TEXTURE_GARAGE_BANNER2_ORANGE = "Textures/Garage/TEX_GarageTeamBanner_2_ORANGE";
    const string TEXTURE_GARAGE_BANNER2_PINK = "Textures/Garage/TEX_GarageTeamBanner_2_PINK";
    const string TEXTURE_GARAGE_BANNER2_RED = "Textures/Garage/TEX_GarageTeamBanner_2_RED";
    const string TEXTURE_GARAGE_BANNER2_YELLOW = "Textures/Garage/TEX_GarageTeamBanner_2_YELLOW";

    const string TEXTURE_GARAGE_TOOLS_BLUE = "Textures/Garage/TEX_GarageTools_BLUE";
    const string TEXTURE_GARAGE_TOOLS_GREEN = "Textures/Garage/TEX_GarageTools_GREEN";
    const string TEXTURE_GARAGE_TOOLS_ORANGE = "Textures/Garage/TEX_GarageTools_ORANGE";
    const string TEXTURE_GARAGE_TOOLS_PINK = "Textures/Garage/TEX_GarageTools_PINK";
    const string TEXTURE_GARAGE_TOOLS_RED = "Textures/Garage/TEX_GarageTools_RED";
    const string TEXTURE_GARAGE_TOOLS_YELLOW = "Textures/Garage/TEX_GarageTools_YELLOW";

    /// <summary>
    /// The two hospitality sets, bar and buffet-tables-sofa, are handled in the same way as the
    /// garage sets. Each one is loaded per colour, unloaded per colour and assigned to a single
    /// shared material.
    /// </summary>
    const string TEXTURE_HOSPITALITY_BAR_BLUE = "Textures/Hospitality/TEX_Hospitality_Bar_BLUE";
    const string TEXTURE_HOSPITALITY_BAR_GREEN = "Textures/Hospitality/TEX_Hospitality_Bar_GREEN";
    const string TEXTURE_HOSPITALITY_BAR_ORANGE = "Textures/Hospitality/TEX_Hospitality_Bar_ORANGE";
    const string TEXTURE_HOSPITALITY_BAR_PINK = "Textures/Hospitality/TEX_Hospitality_Bar_PINK";
    const string TEXTURE_HOSPITALITY_BAR_RED = "Textures/Hospitality/TEX_Hospitality_Bar_RED";
    const string TEXTURE_HOSPITALITY_BAR_YELLOW = "Textures/Hospitality/TEX_Hospitality_Bar_YELLOW";

    const string TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_BLUE = "Textures/Hospitality/TEX_Hospitality_BuffetTables_Sofa_BLUE";
    const string TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_GREEN = "Textures/Hospitality/TEX_Hospitality_BuffetTables_Sofa_GREEN";
    const string TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_ORANGE = "Textures/Hospitality/TEX_Hospitality_BuffetTables_Sofa_ORANGE";
    const string TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_PINK = "Textures/Hospitality/TEX_Hospitality_BuffetTables_Sofa_PINK";
    const string TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_RED = "Textures/Hospitality/TEX_Hospitality_BuffetTables_Sofa_RED";
    const string TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_YELLOW = "Textures/Hospitality/TEX_Hospitality_BuffetTables_Sofa_YELLOW";

    /// <summary>
    /// The crew chief wear files use a "_2-Wear" name, while the mechanics files further down use
    /// "_1-Wear". The folder and that digit are what tell the two sets apart on disk, so copying a
    /// path between the groups without changing both would load the wrong outfit.
    /// </summary>
    const string TEXTURE_CREWCHIEF_MAN_BLUE = "Textures/CrewChiefs/Man_2-Wear_BLUE";
    const string TEXTURE_CREWCHIEF_MAN_GREEN = "Textures/CrewChiefs/Man_2-Wear_GREEN";
    const string TEXTURE_CREWCHIEF_MAN_ORANGE = "Textures/CrewChiefs/Man_2-Wear_ORANGE";
    const string TEXTURE_CREWCHIEF_MAN_PINK = "Textures/CrewChiefs/Man_2-Wear_PINK";
    const string TEXTURE_CREWCHIEF_MAN_RED = "Textures/CrewChiefs/Man_2-Wear_RED";
    const string TEXTURE_CREWCHIEF_MAN_YELLOW = "Textures/CrewChiefs/Man_2-Wear_YELLOW";

    const string TEXTURE_CREWCHIEF_WOMAN_BLUE = "Textures/CrewChiefs/Woman_2-Wear_BLUE";
    const string TEXTURE_CREWCHIEF_WOMAN_GREEN = "Textures/CrewChiefs/Woman_2-Wear_GREEN";
    const string TEXTURE_CREWCHIEF_WOMAN_ORANGE = "Textures/CrewChiefs/Woman_2-Wear_ORANGE";
    const string TEXTURE_CREWCHIEF_WOMAN_PINK = "Textures/CrewChiefs/Woman_2-Wear_PINK";
    const string TEXTURE_CREWCHIEF_WOMAN_RED = "Textures/CrewChiefs/Woman_2-Wear_RED";
    const string TEXTURE_CREWCHIEF_WOMAN_YELLOW = "Textures/CrewChiefs/Woman_2-Wear_YELLOW";

    /// <summary>
    /// The mechanics wear paths follow the crew chief layout but point at a different folder and
    /// use the "_1" variant of the file name. There is one man set and one woman set, each with six
    /// colours.
    /// </summary>
    const string TEXTURE_MECHS_MAN_BLUE = "Textures/Mechanics/Man_1-Wear_BLUE";
    const string TEXTURE_MECHS_MAN_GREEN = "Textures/Mechanics/Man_1-Wear_GREEN";
    const string TEXTURE_MECHS_MAN_ORANGE = "Textures/Mechanics/Man_1-Wear_ORANGE";
    const string TEXTURE_MECHS_MAN_PINK = "Textures/Mechanics/Man_1-Wear_PINK";
    const string TEXTURE_MECHS_MAN_RED = "Textures/Mechanics/Man_1-Wear_RED";
    const string TEXTURE_MECHS_MAN_YELLOW = "Textures/Mechanics/Man_1-Wear_YELLOW";

    const string TEXTURE_MECHS_WOMAN_BLUE = "Textures/Mechanics/Woman_1-Wear_BLUE";
    const string TEXTURE_MECHS_WOMAN_GREEN = "Textures/Mechanics/Woman_1-Wear_GREEN";
    const string TEXTURE_MECHS_WOMAN_ORANGE = "Textures/Mechanics/Woman_1-Wear_ORANGE";
    const string TEXTURE_MECHS_WOMAN_PINK = "Textures/Mechanics/Woman_1-Wear_PINK";
    const string TEXTURE_MECHS_WOMAN_RED = "Textures/Mechanics/Woman_1-Wear_RED";
    const string TEXTURE_MECHS_WOMAN_YELLOW = "Textures/Mechanics/Woman_1-Wear_YELLOW";

    /// <summary>
    /// The high-poly rider leathers put the colour in upper case before a trailing series number
    /// ("-BLUE_1"). Series 1 has three sets (man, black man, woman), and series 2 further down has
    /// two (man, woman).
    /// </summary>
    const string TEXTURE_RIDER1_MAN_LEATHER_BLUE = "Textures/Riders/HighPoly/Rider_Man_Leather-BLUE_1";
    const string TEXTURE_RIDER1_MAN_LEATHER_GREEN = "Textures/Riders/HighPoly/Rider_Man_Leather-GREEN_1";
    const string TEXTURE_RIDER1_MAN_LEATHER_ORANGE = "Textures/Riders/HighPoly/Rider_Man_Leather-ORANGE_1";
    const string TEXTURE_RIDER1_MAN_LEATHER_PINK = "Textures/Riders/HighPoly/Rider_Man_Leather-PINK_1";
    const string TEXTURE_RIDER1_MAN_LEATHER_RED = "Textures/Riders/HighPoly/Rider_Man_Leather-RED_1";
    const string TEXTURE_RIDER1_MAN_LEATHER_YELLOW = "Textures/Riders/HighPoly/Rider_Man_Leather-YELLOW_1";

    /// <summary>
    /// This set is separate from the plain man leather set that precedes it. It has its own six
    /// files, its own six fields and its own material slot.
    /// </summary>
    const string TEXTURE_RIDER1_BLACK_MAN_LEATHER_BLUE = "Textures/Riders/HighPoly/Rider_Man_Black_Leather-BLUE_1";
    const string TEXTURE_RIDER1_BLACK_MAN_LEATHER_GREEN = "Textures/Riders/HighPoly/Rider_Man_Black_Leather-GREEN_1";
    const string TEXTURE_RIDER1_BLACK_MAN_LEATHER_ORANGE = "Textures/Riders/HighPoly/Rider_Man_Black_Leather-ORANGE_1";
    const string TEXTURE_RIDER1_BLACK_MAN_LEATHER_PINK = "Textures/Riders/HighPoly/Rider_Man_Black_Leather-PINK_1";
    const string TEXTURE_RIDER1_BLACK_MAN_LEATHER_RED = "Textures/Riders/HighPoly/Rider_Man_Black_Leather-RED_1";
    const string TEXTURE_RIDER1_BLACK_MAN_LEATHER_YELLOW = "Textures/Riders/HighPoly/Rider_Man_Black_Leather-YELLOW_1";

    const string TEXTURE_RIDER1_WOMAN_LEATHER_BLUE = "Textures/Riders/HighPoly/Rider_Woman_Leather-BLUE_1";
    const string TEXTURE_RIDER1_WOMAN_LEATHER_GREEN = "Textures/Riders/HighPoly/Rider_Woman_Leather-GREEN_1";
    const string TEXTURE_RIDER1_WOMAN_LEATHER_ORANGE = "Textures/Riders/HighPoly/Rider_Woman_Leather-ORANGE_1";
    const string TEXTURE_RIDER1_WOMAN_LEATHER_PINK = "Textures/Riders/HighPoly/Rider_Woman_Leather-PINK_1";
    const string TEXTURE_RIDER1_WOMAN_LEATHER_RED = "Textures/Riders/HighPoly/Rider_Woman_Leather-RED_1";
    const string TEXTURE_RIDER1_WOMAN_LEATHER_YELLOW = "Textures/Riders/HighPoly/Rider_Woman_Leather-YELLOW_1";

    /// <summary>
    /// Series 2 differs from series 1 only in the trailing "_2". A typo in that final digit would
    /// make the constant load a texture from the other series.
    /// </summary>
    const string TEXTURE_RIDER2_MAN_LEATHER_BLUE = "Textures/Riders/HighPoly/Rider_Man_Leather-BLUE_2";
    const string TEXTURE_RIDER2_MAN_LEATHER_GREEN = "Textures/Riders/HighPoly/Rider_Man_Leather-GREEN_2";
    const string TEXTURE_RIDER2_MAN_LEATHER_ORANGE = "Textures/Riders/HighPoly/Rider_Man_Leather-ORANGE_2";
    const string TEXTURE_RIDER2_MAN_LEATHER_PINK = "Textures/Riders/HighPoly/Rider_Man_Leather-PINK_2";
    const string TEXTURE_RIDER2_MAN_LEATHER_RED = "Textures/Riders/HighPoly/Rider_Man_Leather-RED_2";
    const string TEXTURE_RIDER2_MAN_LEATHER_YELLOW = "Textures/Riders/HighPoly/Rider_Man_Leather-YELLOW_2";

    const string TEXTURE_RIDER2_WOMAN_LEATHER_BLUE = "Textures/Riders/HighPoly/Rider_Woman_Leather-BLUE_2";
    const string TEXTURE_RIDER2_WOMAN_LEATHER_GREEN = "Textures/Riders/HighPoly/Rider_Woman_Leather-GREEN_2";
    const string TEXTURE_RIDER2_WOMAN_LEATHER_ORANGE = "Textures/Riders/HighPoly/Rider_Woman_Leather-ORANGE_2";
    const string TEXTURE_RIDER2_WOMAN_LEATHER_PINK = "Textures/Riders/HighPoly/Rider_Woman_Leather-PINK_2";
    const string TEXTURE_RIDER2_WOMAN_LEATHER_RED = "Textures/Riders/HighPoly/Rider_Woman_Leather-RED_2";
    const string TEXTURE_RIDER2_WOMAN_LEATHER_YELLOW = "Textures/Riders/HighPoly/Rider_Woman_Leather-YELLOW_2";

    //VARIABLES
    private Texture _textureLowPolyBikeBlue;
    /// <summary>
    /// There is one Texture field for every path constant: 25 texture sets × 6 colours = 150
    /// fields. Each field is null until Awake has run its Load method. An unload call does not
    /// clear the field, so the reference stays set after UnloadOtherColors.
    /// </summary>
    private Texture _textureLowPolyBikeGreen;
    private Texture _textureLowPolyBikeOrange;
    private Texture _textureLowPolyBikePink;
    private Texture _textureLowPolyBikeRed;
    private Texture _textureLowPolyBikeYellow;
    /// <summary>
    /// The two low-poly rider series each get their own six fields. The Choose methods read them in
    /// step with the bike fields, so all three low-poly materials always switch to the same colour
    /// within one call.
    /// </summary>
    private Texture _textureLowPolyRider1Blue;
    private Texture _textureLowPolyRider1Green;
    private Texture _textureLowPolyRider1Orange;
    private Texture _textureLowPolyRider1Pink;
    private Texture _textureLowPolyRider1Red;
    private Texture _textureLowPolyRider1Yellow;
    private Texture _textureLowPolyRider2Blue;
    private Texture _textureLowPolyRider2Green;
    private Texture _textureLowPolyRider2Orange;
    private Texture _textureLowPolyRider2Pink;
    private Texture _textureLowPolyRider2Red;
    private Texture _textureLowPolyRider2Yellow;

    /// <summary>
    /// The bike-body fields are grouped by make and ordered by colour. Every Load, Unload and
    /// Choose method touches one field per make, seven in total, for its own colour.
    /// </summary>
    private Texture _textureKawasakiBlue;
    private Texture _textureKawasakiGreen;
    private Texture _textureKawasakiOrange;
    private Texture _textureKawasakiPink;
    private Texture _textureKawasakiRed;
    private Texture _textureKawasakiYellow;

    private Texture _textureDucatiBlue;
    private Texture _textureDucatiGreen;
    private Texture _textureDucatiOrange;
    private Texture _textureDucatiPink;
    private Texture _textureDucatiRed;
    private Texture _textureDucatiYellow;

    private Texture _textureYamahaBlue;
    private Texture _textureYamahaGreen;
    private Texture _textureYamahaOrange;
    private Texture _textureYamahaPink;
    private Texture _textureYamahaRed;
    private Texture _textureYamahaYellow;

    private Texture _textureApriliaBlue;
    private Texture _textureApriliaGreen;
    private Texture _textureApriliaOrange;
    private Texture _textureApriliaPink;
    private Texture _textureApriliaRed;
    private Texture _textureApriliaYellow;

    private Texture _textureBMWBlue;
    private Texture _textureBMWGreen;
    private Texture _textureBMWOrange;
    private Texture _textureBMWPink;
    private Texture _textureBMWRed;
    private Texture _textureBMWYellow;

    private Texture _textureHondaBlue;
    private Texture _textureHondaGreen;
    private Texture _textureHondaOrange;
    private Texture _textureHondaPink;
    private Texture _textureHondaRed;
    private Texture _textureHondaYellow;

    private Texture _textureMVAgustaBlue;
    private Texture _textureMVAgustaGreen;
    private Texture _textureMVAgustaOrange;
    private Texture _textureMVAgustaPink;
    private Texture _textureMVAgustaRed;
    private Texture _textureMVAgustaYellow;

    /// <summary>
    /// These garage fields are read only by the Choose and Unload methods for their own colour. The
    /// fields for one colour are never reused for another.
    /// </summary>
    private Texture _textureGarageCoverBlue;
    private Texture _textureGarageCoverGreen;
    private Texture _textureGarageCoverOrange;
    private Texture _textureGarageCoverPink;
    private Texture _textureGarageCoverRed;
    private Texture _textureGarageCoverYellow;

    private Texture _textureGarageBanner1Blue;
    private Texture _textureGarageBanner1Green;
    private Texture _textureGarageBanner1Orange;
    private Texture _textureGarageBanner1Pink;
    private Texture _textureGarageBanner1Red;
    private Texture _textureGarageBanner1Yellow;

    private Texture _textureGarageBanner2Blue;
    private Texture _textureGarageBanner2Green;
    private Texture _textureGarageBanner2Orange;
    private Texture _textureGarageBanner2Pink;
    private Texture _textureGarageBanner2Red;
    private Texture _textureGarageBanner2Yellow;

    private Texture _textureGarageToolsBlue;
    private Texture _textureGarageToolsGreen;
    private Texture _textureGarageToolsOrange;
    private Texture _textureGarageToolsPink;
    private Texture _textureGarageToolsRed;
    private Texture _textureGarageToolsYellow;

    /// <summary>
    /// The hospitality fields follow the same six-colour layout. The buffet-tables-sofa set has its
    /// own field per colour, separate from the bar.
    /// </summary>
    private Texture _textureHospitalityBarBlue;
    private Texture _textureHospitalityBarGreen;
    private Texture _textureHospitalityBarOrange;
    private Texture _textureHospitalityBarPink;
    private Texture _textureHospitalityBarRed;
    private Texture _textureHospitalityBarYellow;

    private Texture _textureHospitalityBuffetTablesSofaBlue;
    private Texture _textureHospitalityBuffetTablesSofaGreen;
    private Texture _textureHospitalityBuffetTablesSofaOrange;
    private Texture _textureHospitalityBuffetTablesSofaPink;
    private Texture _textureHospitalityBuffetTablesSofaRed;
    private Texture _textureHospitalityBuffetTablesSofaYellow;

    /// <summary>
    /// The staff wear fields come in four sets: crew chief man, crew chief woman, mechanics man and
    /// mechanics woman, with six colours each.
    /// </summary>
    private Texture _textureCrewChiefManBlue;
    private Texture _textureCrewChiefManGreen;
    private Texture _textureCrewChiefManOrange;
    private Texture _textureCrewChiefManPink;
    private Texture _textureCrewChiefManRed;
    private Texture _textureCrewChiefManYellow;

    private Texture _textureCrewChiefWomanBlue;
    private Texture _textureCrewChiefWomanGreen;
    private Texture _textureCrewChiefWomanOrange;
    private Texture _textureCrewChiefWomanPink;
    private Texture _textureCrewChiefWomanRed;
    private Texture _textureCrewChiefWomanYellow;

    private Texture _textureMechanicsManBlue;
    private Texture _textureMechanicsManGreen;
    private Texture _textureMechanicsManOrange;
    private Texture _textureMechanicsManPink;
    private Texture _textureMechanicsManRed;
    private Texture _textureMechanicsManYellow;

    private Texture _textureMechanicsWomanBlue;
    private Texture _textureMechanicsWomanGreen;
    private Texture _textureMechanicsWomanOrange;
    private Texture _textureMechanicsWomanPink;
    private Texture _textureMechanicsWomanRed;
    private Texture _textureMechanicsWomanYellow;

    /// <summary>
    /// The high-poly rider leather fields cover five sets, three for series 1 and two for series 2.
    /// That makes 30 of the 150 texture fields.
    /// </summary>
    private Texture _textureRider1ManLeatherBlue;
    private Texture _textureRider1ManLeatherGreen;
    private Texture _textureRider1ManLeatherOrange;
    private Texture _textureRider1ManLeatherPink;
    private Texture _textureRider1ManLeatherRed;
    private Texture _textureRider1ManLeatherYellow;

    private Texture _textureRider1BlackManLeatherBlue;
    private Texture _textureRider1BlackManLeatherGreen;
    private Texture _textureRider1BlackManLeatherOrange;
    private Texture _textureRider1BlackManLeatherPink;
    private Texture _textureRider1BlackManLeatherRed;
    private Texture _textureRider1BlackManLeatherYellow;

    private Texture _textureRider1WomanLeatherBlue;
    private Texture _textureRider1WomanLeatherGreen;
    private Texture _textureRider1WomanLeatherOrange;
    private Texture _textureRider1WomanLeatherPink;
    private Texture _textureRider1WomanLeatherRed;
    private Texture _textureRider1WomanLeatherYellow;

    private Texture _textureRider2ManLeatherBlue;
    private Texture _textureRider2ManLeatherGreen;
    private Texture _textureRider2ManLeatherOrange;
    private Texture _textureRider2ManLeatherPink;
    private Texture _textureRider2ManLeatherRed;
    private Texture _textureRider2ManLeatherYellow;

    private Texture _textureRider2WomanLeatherBlue;
    private Texture _textureRider2WomanLeatherGreen;
    private Texture _textureRider2WomanLeatherOrange;
    private Texture _textureRider2WomanLeatherPink;
    private Texture _textureRider2WomanLeatherRed;
    private Texture _textureRider2WomanLeatherYellow;

    /// <summary>
    /// The Header and Space attributes only group these slots in the Inspector under a "Materials"
    /// label with a 2-pixel gap above them. All 25 slots have to be assigned there, because each
    /// Choose method dereferences every one of them without a null check.
    /// </summary>
    [Header("Materials")] [Space(2f)]
    [SerializeField] private Material _PlayerTeamLowPolyBike;
    /// <summary>
    /// The two low-poly rider materials receive the Player1 and Player2 rider textures
    /// respectively. Swapping the two slots in the Inspector would swap the rider series.
    /// </summary>
    [SerializeField] private Material _PlayerTeamLowPolyRider1;
    [SerializeField] private Material _PlayerTeamLowPolyRider2;
    /// <summary>
    /// There is one body material per make. Several bike models can share a body material, and
    /// every renderer using it takes the new colour together.
    /// </summary>
    [SerializeField] private Material _kawasakiBody;
    [SerializeField] private Material _ducatiBody;
    [SerializeField] private Material _yamahaBody;
    [SerializeField] private Material _apriliaBody;
    [SerializeField] private Material _BMWBody;
    [SerializeField] private Material _hondaBody;
    [SerializeField] private Material _MVAgustaBody;
    /// <summary>
    /// The garage and hospitality materials are coloured along with the bikes. Choosing a colour
    /// therefore restyles the environment pieces that use these materials, not only the vehicles.
    /// </summary>
    [SerializeField] private Material _garageTeamCover;
    [SerializeField] private Material _garageTeamBanner1;
    [SerializeField] private Material _garageTeamBanner2;
    [SerializeField] private Material _garageTools;
    [SerializeField] private Material _hospitalityBar;
    [SerializeField] private Material _hospitalityBuffetTablesSofa;
    /// <summary>
    /// The staff wear materials are four separate slots, so crew chiefs and mechanics of either
    /// gender each have a material that can receive its own texture set.
    /// </summary>
    [SerializeField] private Material _crewChiefManWear;
    [SerializeField] private Material _crewChiefWomanWear;
    [SerializeField] private Material _mechanicsManWear;
    [SerializeField] private Material _mechanicsWomanWear;
    /// <summary>
    /// The rider leather slots are declared in a different order from the texture fields (series 2
    /// man comes before series 1 woman). The Choose methods match slots by name, not by position,
    /// so this order has no effect on behaviour.
    /// </summary>
    [SerializeField] private Material _rider1ManLeather;
    [SerializeField] private Material _rider1BlackManLeather;
    [SerializeField] private Material _rider2ManLeather;
    [SerializeField] private Material _rider1WomanLeather;
    [SerializeField] private Material _rider2WomanLeather;

    //METHODS
    private void Awake()
    {
        // All six colours load synchronously during Awake: six methods × 25 Resources.Load calls =
        // 150 textures held in memory. Any Choose method can then run right away without waiting.
        // A path with no matching asset leaves its field null rather than throwing.
        LoadBlueColor();
        LoadGreenColor();
        LoadOrangeColor();
        LoadPinkColor();
        LoadRedColor();
        // The six calls do not depend on one another, so their order does not change the result.
        // Each one writes only the fields for its own colour.
        LoadYellowColor();
    }

    /// <summary>
    /// This method fills the 25 blue fields, one from each texture set.
    /// Resources.Load&lt;Texture&gt; returns null when nothing at the path can be loaded as a
    /// Texture. ChooseBlueColor would then set that material's main texture to null, so every blue
    /// path has to name a real texture asset.
    /// </summary>
    private void LoadBlueColor()
    {
        // The three low-poly loads come first, matching the order of the field groups. Within a
        // colour the order is only for readability; no load depends on an earlier one.
        _textureLowPolyBikeBlue = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_BIKE_BLUE);
        _textureLowPolyRider1Blue = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER1_BLUE);
        _textureLowPolyRider2Blue = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER2_BLUE);
        // The seven body textures load one per make. Each is paired by name with the body material
        // that ChooseBlueColor later assigns it to.
        _textureKawasakiBlue = Resources.Load<Texture>(TEXTURE_KAWASAKI_BLUE);
        _textureDucatiBlue = Resources.Load<Texture>(TEXTURE_DUCATI_BLUE);
        _textureYamahaBlue = Resources.Load<Texture>(TEXTURE_YAMAHA_BLUE);
        _textureApriliaBlue = Resources.Load<Texture>(TEXTURE_APRILIA_BLUE);
        _textureBMWBlue = Resources.Load<Texture>(TEXTURE_BMW_BLUE);
        _textureHondaBlue = Resources.Load<Texture>(TEXTURE_HONDA_BLUE);
        _textureMVAgustaBlue = Resources.Load<Texture>(TEXTURE_MVAGUSTA_BLUE);
        // The garage and hospitality textures for blue load next: four garage pieces and then two
        // hospitality pieces.
        _textureGarageCoverBlue = Resources.Load<Texture>(TEXTURE_GARAGE_COVER_BLUE);
        _textureGarageBanner1Blue = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER1_BLUE);
        _textureGarageBanner2Blue = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER2_BLUE);
        _textureGarageToolsBlue = Resources.Load<Texture>(TEXTURE_GARAGE_TOOLS_BLUE);
        _textureHospitalityBarBlue = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BAR_BLUE);
        _textureHospitalityBuffetTablesSofaBlue = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_BLUE);
        // The four staff wear textures and then the five high-poly rider leathers complete the 25
        // loads for this colour.
        _textureCrewChiefManBlue = Resources.Load<Texture>(TEXTURE_CREWCHIEF_MAN_BLUE);
        _textureCrewChiefWomanBlue = Resources.Load<Texture>(TEXTURE_CREWCHIEF_WOMAN_BLUE);
        _textureMechanicsManBlue = Resources.Load<Texture>(TEXTURE_MECHS_MAN_BLUE);
        _textureMechanicsWomanBlue = Resources.Load<Texture>(TEXTURE_MECHS_WOMAN_BLUE);
        _textureRider1ManLeatherBlue = Resources.Load<Texture>(TEXTURE_RIDER1_MAN_LEATHER_BLUE);
        _textureRider1BlackManLeatherBlue = Resources.Load<Texture>(TEXTURE_RIDER1_BLACK_MAN_LEATHER_BLUE);
        _textureRider1WomanLeatherBlue = Resources.Load<Texture>(TEXTURE_RIDER1_WOMAN_LEATHER_BLUE);
        _textureRider2ManLeatherBlue = Resources.Load<Texture>(TEXTURE_RIDER2_MAN_LEATHER_BLUE);
        _textureRider2WomanLeatherBlue = Resources.Load<Texture>(TEXTURE_RIDER2_WOMAN_LEATHER_BLUE);
    }

    /// <summary>
    /// This method performs the same 25 loads as LoadBlueColor but from the green constants into
    /// the green fields. Awake calls it second, although the order among the six Load methods does
    /// not matter.
    /// </summary>
    private void LoadGreenColor()
    {
        _textureLowPolyBikeGreen = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_BIKE_GREEN);
        _textureLowPolyRider1Green = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER1_GREEN);
        _textureLowPolyRider2Green = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER2_GREEN);
        // The body textures are assigned by make. If a green file is missing, only that make's
        // green field stays null; the other 24 green textures still load.
        _textureKawasakiGreen = Resources.Load<Texture>(TEXTURE_KAWASAKI_GREEN);
        _textureDucatiGreen = Resources.Load<Texture>(TEXTURE_DUCATI_GREEN);
        _textureYamahaGreen = Resources.Load<Texture>(TEXTURE_YAMAHA_GREEN);
        _textureApriliaGreen = Resources.Load<Texture>(TEXTURE_APRILIA_GREEN);
        _textureBMWGreen = Resources.Load<Texture>(TEXTURE_BMW_GREEN);
        _textureHondaGreen = Resources.Load<Texture>(TEXTURE_HONDA_GREEN);
        _textureMVAgustaGreen = Resources.Load<Texture>(TEXTURE_MVAGUSTA_GREEN);
        _textureGarageCoverGreen = Resources.Load<Texture>(TEXTURE_GARAGE_COVER_GREEN);
        _textureGarageBanner1Green = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER1_GREEN);
        _textureGarageBanner2Green = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER2_GREEN);
        _textureGarageToolsGreen = Resources.Load<Texture>(TEXTURE_GARAGE_TOOLS_GREEN);
        _textureHospitalityBarGreen = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BAR_GREEN);
        _textureHospitalityBuffetTablesSofaGreen = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_GREEN);
        _textureCrewChiefManGreen = Resources.Load<Texture>(TEXTURE_CREWCHIEF_MAN_GREEN);
        _textureCrewChiefWomanGreen = Resources.Load<Texture>(TEXTURE_CREWCHIEF_WOMAN_GREEN);
        _textureMechanicsManGreen = Resources.Load<Texture>(TEXTURE_MECHS_MAN_GREEN);
        _textureMechanicsWomanGreen = Resources.Load<Texture>(TEXTURE_MECHS_WOMAN_GREEN);
        _textureRider1ManLeatherGreen = Resources.Load<Texture>(TEXTURE_RIDER1_MAN_LEATHER_GREEN);
        _textureRider1BlackManLeatherGreen = Resources.Load<Texture>(TEXTURE_RIDER1_BLACK_MAN_LEATHER_GREEN);
        _textureRider1WomanLeatherGreen = Resources.Load<Texture>(TEXTURE_RIDER1_WOMAN_LEATHER_GREEN);
        _textureRider2ManLeatherGreen = Resources.Load<Texture>(TEXTURE_RIDER2_MAN_LEATHER_GREEN);
        _textureRider2WomanLeatherGreen = Resources.Load<Texture>(TEXTURE_RIDER2_WOMAN_LEATHER_GREEN);
    }

    /// <summary>
    /// This method loads the 25 orange textures. The orange fields remain the source for
    /// ChooseOrangeColor and the target of UnloadOrangeColor.
    /// </summary>
    private void LoadOrangeColor()
    {
        _textureLowPolyBikeOrange = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_BIKE_ORANGE);
        _textureLowPolyRider1Orange = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER1_ORANGE);
        _textureLowPolyRider2Orange = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER2_ORANGE);
        _textureKawasakiOrange = Resources.Load<Texture>(TEXTURE_KAWASAKI_ORANGE);
        _textureDucatiOrange = Resources.Load<Texture>(TEXTURE_DUCATI_ORANGE);
        _textureYamahaOrange = Resources.Load<Texture>(TEXTURE_YAMAHA_ORANGE);
        _textureApriliaOrange = Resources.Load<Texture>(TEXTURE_APRILIA_ORANGE);
        _textureBMWOrange = Resources.Load<Texture>(TEXTURE_BMW_ORANGE);
        _textureHondaOrange = Resources.Load<Texture>(TEXTURE_HONDA_ORANGE);
        _textureMVAgustaOrange = Resources.Load<Texture>(TEXTURE_MVAGUSTA_ORANGE);
        _textureGarageCoverOrange = Resources.Load<Texture>(TEXTURE_GARAGE_COVER_ORANGE);
        _textureGarageBanner1Orange = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER1_ORANGE);
        _textureGarageBanner2Orange = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER2_ORANGE);
        _textureGarageToolsOrange = Resources.Load<Texture>(TEXTURE_GARAGE_TOOLS_ORANGE);
        _textureHospitalityBarOrange = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BAR_ORANGE);
        _textureHospitalityBuffetTablesSofaOrange = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_ORANGE);
        _textureCrewChiefManOrange = Resources.Load<Texture>(TEXTURE_CREWCHIEF_MAN_ORANGE);
        _textureCrewChiefWomanOrange = Resources.Load<Texture>(TEXTURE_CREWCHIEF_WOMAN_ORANGE);
        _textureMechanicsManOrange = Resources.Load<Texture>(TEXTURE_MECHS_MAN_ORANGE);
        _textureMechanicsWomanOrange = Resources.Load<Texture>(TEXTURE_MECHS_WOMAN_ORANGE);
        _textureRider1ManLeatherOrange = Resources.Load<Texture>(TEXTURE_RIDER1_MAN_LEATHER_ORANGE);
        _textureRider1BlackManLeatherOrange = Resources.Load<Texture>(TEXTURE_RIDER1_BLACK_MAN_LEATHER_ORANGE);
        _textureRider1WomanLeatherOrange = Resources.Load<Texture>(TEXTURE_RIDER1_WOMAN_LEATHER_ORANGE);
        _textureRider2ManLeatherOrange = Resources.Load<Texture>(TEXTURE_RIDER2_MAN_LEATHER_ORANGE);
        _textureRider2WomanLeatherOrange = Resources.Load<Texture>(TEXTURE_RIDER2_WOMAN_LEATHER_ORANGE);
    }

    /// <summary>
    /// This method loads the 25 pink textures, using the same order of groups as the other colours
    /// so that the Load, Unload and Choose methods line up group by group.
    /// </summary>
    private void LoadPinkColor()
    {
        _textureLowPolyBikePink = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_BIKE_PINK);
        _textureLowPolyRider1Pink = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER1_PINK);
        _textureLowPolyRider2Pink = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER2_PINK);
        _textureKawasakiPink = Resources.Load<Texture>(TEXTURE_KAWASAKI_PINK);
        _textureDucatiPink = Resources.Load<Texture>(TEXTURE_DUCATI_PINK);
        _textureYamahaPink = Resources.Load<Texture>(TEXTURE_YAMAHA_PINK);
        _textureApriliaPink = Resources.Load<Texture>(TEXTURE_APRILIA_PINK);
        _textureBMWPink = Resources.Load<Texture>(TEXTURE_BMW_PINK);
        _textureHondaPink = Resources.Load<Texture>(TEXTURE_HONDA_PINK);
        _textureMVAgustaPink = Resources.Load<Texture>(TEXTURE_MVAGUSTA_PINK);
        _textureGarageCoverPink = Resources.Load<Texture>(TEXTURE_GARAGE_COVER_PINK);
        _textureGarageBanner1Pink = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER1_PINK);
        _textureGarageBanner2Pink = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER2_PINK);
        _textureGarageToolsPink = Resources.Load<Texture>(TEXTURE_GARAGE_TOOLS_PINK);
        _textureHospitalityBarPink = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BAR_PINK);
        _textureHospitalityBuffetTablesSofaPink = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_PINK);
        _textureCrewChiefManPink = Resources.Load<Texture>(TEXTURE_CREWCHIEF_MAN_PINK);
        _textureCrewChiefWomanPink = Resources.Load<Texture>(TEXTURE_CREWCHIEF_WOMAN_PINK);
        _textureMechanicsManPink = Resources.Load<Texture>(TEXTURE_MECHS_MAN_PINK);
        _textureMechanicsWomanPink = Resources.Load<Texture>(TEXTURE_MECHS_WOMAN_PINK);
        _textureRider1ManLeatherPink = Resources.Load<Texture>(TEXTURE_RIDER1_MAN_LEATHER_PINK);
        _textureRider1BlackManLeatherPink = Resources.Load<Texture>(TEXTURE_RIDER1_BLACK_MAN_LEATHER_PINK);
        _textureRider1WomanLeatherPink = Resources.Load<Texture>(TEXTURE_RIDER1_WOMAN_LEATHER_PINK);
        _textureRider2ManLeatherPink = Resources.Load<Texture>(TEXTURE_RIDER2_MAN_LEATHER_PINK);
        _textureRider2WomanLeatherPink = Resources.Load<Texture>(TEXTURE_RIDER2_WOMAN_LEATHER_PINK);
    }

    /// <summary>
    /// This method loads the 25 red textures. When the team colour string is "Red", these are the
    /// only set that UnloadOtherColors leaves loaded.
    /// </summary>
    private void LoadRedColor()
    {
        _textureLowPolyBikeRed = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_BIKE_RED);
        _textureLowPolyRider1Red = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER1_RED);
        _textureLowPolyRider2Red = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER2_RED);
        _textureKawasakiRed = Resources.Load<Texture>(TEXTURE_KAWASAKI_RED);
        _textureDucatiRed = Resources.Load<Texture>(TEXTURE_DUCATI_RED);
        _textureYamahaRed = Resources.Load<Texture>(TEXTURE_YAMAHA_RED);
        _textureApriliaRed = Resources.Load<Texture>(TEXTURE_APRILIA_RED);
        _textureBMWRed = Resources.Load<Texture>(TEXTURE_BMW_RED);
        _textureHondaRed = Resources.Load<Texture>(TEXTURE_HONDA_RED);
        _textureMVAgustaRed = Resources.Load<Texture>(TEXTURE_MVAGUSTA_RED);
        _textureGarageCoverRed = Resources.Load<Texture>(TEXTURE_GARAGE_COVER_RED);
        _textureGarageBanner1Red = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER1_RED);
        _textureGarageBanner2Red = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER2_RED);
        _textureGarageToolsRed = Resources.Load<Texture>(TEXTURE_GARAGE_TOOLS_RED);
        _textureHospitalityBarRed = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BAR_RED);
        _textureHospitalityBuffetTablesSofaRed = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_RED);
        _textureCrewChiefManRed = Resources.Load<Texture>(TEXTURE_CREWCHIEF_MAN_RED);
        _textureCrewChiefWomanRed = Resources.Load<Texture>(TEXTURE_CREWCHIEF_WOMAN_RED);
        _textureMechanicsManRed = Resources.Load<Texture>(TEXTURE_MECHS_MAN_RED);
        _textureMechanicsWomanRed = Resources.Load<Texture>(TEXTURE_MECHS_WOMAN_RED);
        _textureRider1ManLeatherRed = Resources.Load<Texture>(TEXTURE_RIDER1_MAN_LEATHER_RED);
        _textureRider1BlackManLeatherRed = Resources.Load<Texture>(TEXTURE_RIDER1_BLACK_MAN_LEATHER_RED);
        _textureRider1WomanLeatherRed = Resources.Load<Texture>(TEXTURE_RIDER1_WOMAN_LEATHER_RED);
        _textureRider2ManLeatherRed = Resources.Load<Texture>(TEXTURE_RIDER2_MAN_LEATHER_RED);
        _textureRider2WomanLeatherRed = Resources.Load<Texture>(TEXTURE_RIDER2_WOMAN_LEATHER_RED);
    }

    /// <summary>
    /// This method loads the 25 yellow textures. It is the last call in Awake, so when Awake
    /// returns all 150 fields have been attempted.
    /// </summary>
    private void LoadYellowColor()
    {
        _textureLowPolyBikeYellow = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_BIKE_YELLOW);
        _textureLowPolyRider1Yellow = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER1_YELLOW);
        _textureLowPolyRider2Yellow = Resources.Load<Texture>(TEXTURE_PLAYER_LOW_POLY_RIDER2_YELLOW);
        _textureKawasakiYellow = Resources.Load<Texture>(TEXTURE_KAWASAKI_YELLOW);
        _textureDucatiYellow = Resources.Load<Texture>(TEXTURE_DUCATI_YELLOW);
        _textureYamahaYellow = Resources.Load<Texture>(TEXTURE_YAMAHA_YELLOW);
        _textureApriliaYellow = Resources.Load<Texture>(TEXTURE_APRILIA_YELLOW);
        _textureBMWYellow = Resources.Load<Texture>(TEXTURE_BMW_YELLOW);
        _textureHondaYellow = Resources.Load<Texture>(TEXTURE_HONDA_YELLOW);
        _textureMVAgustaYellow = Resources.Load<Texture>(TEXTURE_MVAGUSTA_YELLOW);
        _textureGarageCoverYellow = Resources.Load<Texture>(TEXTURE_GARAGE_COVER_YELLOW);
        _textureGarageBanner1Yellow = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER1_YELLOW);
        _textureGarageBanner2Yellow = Resources.Load<Texture>(TEXTURE_GARAGE_BANNER2_YELLOW);
        _textureGarageToolsYellow = Resources.Load<Texture>(TEXTURE_GARAGE_TOOLS_YELLOW);
        _textureHospitalityBarYellow = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BAR_YELLOW);
        _textureHospitalityBuffetTablesSofaYellow = Resources.Load<Texture>(TEXTURE_HOSPITALITY_BUFFET_TABLES_SOFA_YELLOW);
        _textureCrewChiefManYellow = Resources.Load<Texture>(TEXTURE_CREWCHIEF_MAN_YELLOW);
        _textureCrewChiefWomanYellow = Resources.Load<Texture>(TEXTURE_CREWCHIEF_WOMAN_YELLOW);
        _textureMechanicsManYellow = Resources.Load<Texture>(TEXTURE_MECHS_MAN_YELLOW);
        _textureMechanicsWomanYellow = Resources.Load<Texture>(TEXTURE_MECHS_WOMAN_YELLOW);
        _textureRider1ManLeatherYellow = Resources.Load<Texture>(TEXTURE_RIDER1_MAN_LEATHER_YELLOW);
        _textureRider1BlackManLeatherYellow = Resources.Load<Texture>(TEXTURE_RIDER1_BLACK_MAN_LEATHER_YELLOW);
        _textureRider1WomanLeatherYellow = Resources.Load<Texture>(TEXTURE_RIDER1_WOMAN_LEATHER_YELLOW);
        _textureRider2ManLeatherYellow = Resources.Load<Texture>(TEXTURE_RIDER2_MAN_LEATHER_YELLOW);
        _textureRider2WomanLeatherYellow = Resources.Load<Texture>(TEXTURE_RIDER2_WOMAN_LEATHER_YELLOW);
    }

    /// <summary>
    /// This method releases the 25 blue textures through Resources.UnloadAsset. It does not reset
    /// the fields, which keep their references afterwards. It is private and is reached only
    /// through UnloadOtherColors when the team colour is not blue.
    /// </summary>
    private void UnloadBlueColor()
    {
        // The release order mirrors the load order: low-poly, bodies, garage, hospitality, staff
        // and then riders. This keeps each Unload method aligned with its Load method for review,
        // but the order itself has no effect.
        Resources.UnloadAsset(_textureLowPolyBikeBlue);
        Resources.UnloadAsset(_textureLowPolyRider1Blue);
        Resources.UnloadAsset(_textureLowPolyRider2Blue);
        Resources.UnloadAsset(_textureKawasakiBlue);
        Resources.UnloadAsset(_textureDucatiBlue);
        Resources.UnloadAsset(_textureYamahaBlue);
        Resources.UnloadAsset(_textureApriliaBlue);
        Resources.UnloadAsset(_textureBMWBlue);
        Resources.UnloadAsset(_textureHondaBlue);
        Resources.UnloadAsset(_textureMVAgustaBlue);
        Resources.UnloadAsset(_textureGarageCoverBlue);
        Resources.UnloadAsset(_textureGarageBanner1Blue);
        Resources.UnloadAsset(_textureGarageBanner2Blue);
        Resources.UnloadAsset(_textureGarageToolsBlue);
        Resources.UnloadAsset(_textureHospitalityBarBlue);
        Resources.UnloadAsset(_textureHospitalityBuffetTablesSofaBlue);
        Resources.UnloadAsset(_textureCrewChiefManBlue);
        Resources.UnloadAsset(_textureCrewChiefWomanBlue);
        Resources.UnloadAsset(_textureMechanicsManBlue);
        Resources.UnloadAsset(_textureMechanicsWomanBlue);
        Resources.UnloadAsset(_textureRider1ManLeatherBlue);
        Resources.UnloadAsset(_textureRider1BlackManLeatherBlue);
        Resources.UnloadAsset(_textureRider1WomanLeatherBlue);
        Resources.UnloadAsset(_textureRider2ManLeatherBlue);
        Resources.UnloadAsset(_textureRider2WomanLeatherBlue);
    }

    /// <summary>
    /// This method releases the 25 green textures. UnloadOtherColors calls it for every team colour
    /// except "Green".
    /// </summary>
    private void UnloadGreenColor()
    {
        Resources.UnloadAsset(_textureLowPolyBikeGreen);
        Resources.UnloadAsset(_textureLowPolyRider1Green);
        Resources.UnloadAsset(_textureLowPolyRider2Green);
        Resources.UnloadAsset(_textureKawasakiGreen);
        Resources.UnloadAsset(_textureDucatiGreen);
        Resources.UnloadAsset(_textureYamahaGreen);
        Resources.UnloadAsset(_textureApriliaGreen);
        Resources.UnloadAsset(_textureBMWGreen);
        Resources.UnloadAsset(_textureHondaGreen);
        Resources.UnloadAsset(_textureMVAgustaGreen);
        Resources.UnloadAsset(_textureGarageCoverGreen);
        Resources.UnloadAsset(_textureGarageBanner1Green);
        Resources.UnloadAsset(_textureGarageBanner2Green);
        Resources.UnloadAsset(_textureGarageToolsGreen);
        Resources.UnloadAsset(_textureHospitalityBarGreen);
        Resources.UnloadAsset(_textureHospitalityBuffetTablesSofaGreen);
        Resources.UnloadAsset(_textureCrewChiefManGreen);
        Resources.UnloadAsset(_textureCrewChiefWomanGreen);
        Resources.UnloadAsset(_textureMechanicsManGreen);
        Resources.UnloadAsset(_textureMechanicsWomanGreen);
        Resources.UnloadAsset(_textureRider1ManLeatherGreen);
        Resources.UnloadAsset(_textureRider1BlackManLeatherGreen);
        Resources.UnloadAsset(_textureRider1WomanLeatherGreen);
        Resources.UnloadAsset(_textureRider2ManLeatherGreen);
        Resources.UnloadAsset(_textureRider2WomanLeatherGreen);
    }

    /// <summary>
    /// This method releases the 25 orange textures. It runs for the five team colours other than
    /// "Orange".
    /// </summary>
    private void UnloadOrangeColor()
    {
        Resources.UnloadAsset(_textureLowPolyBikeOrange);
        Resources.UnloadAsset(_textureLowPolyRider1Orange);
        Resources.UnloadAsset(_textureLowPolyRider2Orange);
        Resources.UnloadAsset(_textureKawasakiOrange);
        Resources.UnloadAsset(_textureDucatiOrange);
        Resources.UnloadAsset(_textureYamahaOrange);
        Resources.UnloadAsset(_textureApriliaOrange);
        Resources.UnloadAsset(_textureBMWOrange);
        Resources.UnloadAsset(_textureHondaOrange);
        Resources.UnloadAsset(_textureMVAgustaOrange);
        Resources.UnloadAsset(_textureGarageCoverOrange);
        Resources.UnloadAsset(_textureGarageBanner1Orange);
        Resources.UnloadAsset(_textureGarageBanner2Orange);
        Resources.UnloadAsset(_textureGarageToolsOrange);
        Resources.UnloadAsset(_textureHospitalityBarOrange);
        Resources.UnloadAsset(_textureHospitalityBuffetTablesSofaOrange);
        Resources.UnloadAsset(_textureCrewChiefManOrange);
        Resources.UnloadAsset(_textureCrewChiefWomanOrange);
        Resources.UnloadAsset(_textureMechanicsManOrange);
        Resources.UnloadAsset(_textureMechanicsWomanOrange);
        Resources.UnloadAsset(_textureRider1ManLeatherOrange);
        Resources.UnloadAsset(_textureRider1BlackManLeatherOrange);
        Resources.UnloadAsset(_textureRider1WomanLeatherOrange);
        Resources.UnloadAsset(_textureRider2ManLeatherOrange);
        Resources.UnloadAsset(_textureRider2WomanLeatherOrange);
    }

    /// <summary>
    /// This method releases the 25 pink textures. Like the other Unload methods, it makes exactly
    /// one UnloadAsset call per pink field and nothing more.
    /// </summary>
    private void UnloadPinkColor()
    {
        Resources.UnloadAsset(_textureLowPolyBikePink);
        Resources.UnloadAsset(_textureLowPolyRider1Pink);
        Resources.UnloadAsset(_textureLowPolyRider2Pink);
        Resources.UnloadAsset(_textureKawasakiPink);
        Resources.UnloadAsset(_textureDucatiPink);
        Resources.UnloadAsset(_textureYamahaPink);
        Resources.UnloadAsset(_textureApriliaPink);
        Resources.UnloadAsset(_textureBMWPink);
        Resources.UnloadAsset(_textureHondaPink);
        Resources.UnloadAsset(_textureMVAgustaPink);
        Resources.UnloadAsset(_textureGarageCoverPink);
        Resources.UnloadAsset(_textureGarageBanner1Pink);
        Resources.UnloadAsset(_textureGarageBanner2Pink);
        Resources.UnloadAsset(_textureGarageToolsPink);
        Resources.UnloadAsset(_textureHospitalityBarPink);
        Resources.UnloadAsset(_textureHospitalityBuffetTablesSofaPink);
        Resources.UnloadAsset(_textureCrewChiefManPink);
        Resources.UnloadAsset(_textureCrewChiefWomanPink);
        Resources.UnloadAsset(_textureMechanicsManPink);
        Resources.UnloadAsset(_textureMechanicsWomanPink);
        Resources.UnloadAsset(_textureRider1ManLeatherPink);
        Resources.UnloadAsset(_textureRider1BlackManLeatherPink);
        Resources.UnloadAsset(_textureRider1WomanLeatherPink);
        Resources.UnloadAsset(_textureRider2ManLeatherPink);
        Resources.UnloadAsset(_textureRider2WomanLeatherPink);
    }

    /// <summary>
    /// This method releases the 25 red textures. Its body matches the other Unload methods except
    /// for the colour in each field name.
    /// </summary>
    private void UnloadRedColor()
    {
        Resources.UnloadAsset(_textureLowPolyBikeRed);
        Resources.UnloadAsset(_textureLowPolyRider1Red);
        Resources.UnloadAsset(_textureLowPolyRider2Red);
        Resources.UnloadAsset(_textureKawasakiRed);
        Resources.UnloadAsset(_textureDucatiRed);
        Resources.UnloadAsset(_textureYamahaRed);
        Resources.UnloadAsset(_textureApriliaRed);
        Resources.UnloadAsset(_textureBMWRed);
        Resources.UnloadAsset(_textureHondaRed);
        Resources.UnloadAsset(_textureMVAgustaRed);
        Resources.UnloadAsset(_textureGarageCoverRed);
        Resources.UnloadAsset(_textureGarageBanner1Red);
        Resources.UnloadAsset(_textureGarageBanner2Red);
        Resources.UnloadAsset(_textureGarageToolsRed);
        Resources.UnloadAsset(_textureHospitalityBarRed);
        Resources.UnloadAsset(_textureHospitalityBuffetTablesSofaRed);
        Resources.UnloadAsset(_textureCrewChiefManRed);
        Resources.UnloadAsset(_textureCrewChiefWomanRed);
        Resources.UnloadAsset(_textureMechanicsManRed);
        Resources.UnloadAsset(_textureMechanicsWomanRed);
        Resources.UnloadAsset(_textureRider1ManLeatherRed);
        Resources.UnloadAsset(_textureRider1BlackManLeatherRed);
        Resources.UnloadAsset(_textureRider1WomanLeatherRed);
        Resources.UnloadAsset(_textureRider2ManLeatherRed);
        Resources.UnloadAsset(_textureRider2WomanLeatherRed);
    }

    /// <summary>
    /// This method releases the 25 yellow textures. It is the last call in every switch case except
    /// "Yellow", where it is skipped.
    /// </summary>
    private void UnloadYellowColor()
    {
        Resources.UnloadAsset(_textureLowPolyBikeYellow);
        Resources.UnloadAsset(_textureLowPolyRider1Yellow);
        Resources.UnloadAsset(_textureLowPolyRider2Yellow);
        Resources.UnloadAsset(_textureKawasakiYellow);
        Resources.UnloadAsset(_textureDucatiYellow);
        Resources.UnloadAsset(_textureYamahaYellow);
        Resources.UnloadAsset(_textureApriliaYellow);
        Resources.UnloadAsset(_textureBMWYellow);
        Resources.UnloadAsset(_textureHondaYellow);
        Resources.UnloadAsset(_textureMVAgustaYellow);
        Resources.UnloadAsset(_textureGarageCoverYellow);
        Resources.UnloadAsset(_textureGarageBanner1Yellow);
        Resources.UnloadAsset(_textureGarageBanner2Yellow);
        Resources.UnloadAsset(_textureGarageToolsYellow);
        Resources.UnloadAsset(_textureHospitalityBarYellow);
        Resources.UnloadAsset(_textureHospitalityBuffetTablesSofaYellow);
        Resources.UnloadAsset(_textureCrewChiefManYellow);
        Resources.UnloadAsset(_textureCrewChiefWomanYellow);
        Resources.UnloadAsset(_textureMechanicsManYellow);
        Resources.UnloadAsset(_textureMechanicsWomanYellow);
        Resources.UnloadAsset(_textureRider1ManLeatherYellow);
        Resources.UnloadAsset(_textureRider1BlackManLeatherYellow);
        Resources.UnloadAsset(_textureRider1WomanLeatherYellow);
        Resources.UnloadAsset(_textureRider2ManLeatherYellow);
        Resources.UnloadAsset(_textureRider2WomanLeatherYellow);
    }

    /// <summary>
    /// This method points all 25 shared materials at their blue textures by setting mainTexture. It
    /// loads nothing itself, so it depends on Awake having filled the blue fields. Calling it again
    /// simply reassigns the same textures.
    /// </summary>
    public void ChooseBlueColor()
    {
        // The low-poly bike and both low-poly rider materials are set first. Each assignment
        // replaces whatever colour the material held before, so the last Choose call decides the
        // colour that is shown.
        _PlayerTeamLowPolyBike.mainTexture = _textureLowPolyBikeBlue;
        _PlayerTeamLowPolyRider1.mainTexture = _textureLowPolyRider1Blue;
        _PlayerTeamLowPolyRider2.mainTexture = _textureLowPolyRider2Blue;
        // Seven body assignments follow, one per make, each taking that make's blue body texture.
        _kawasakiBody.mainTexture = _textureKawasakiBlue;
        _ducatiBody.mainTexture = _textureDucatiBlue;
        _yamahaBody.mainTexture = _textureYamahaBlue;
        _apriliaBody.mainTexture = _textureApriliaBlue;
        _BMWBody.mainTexture = _textureBMWBlue;
        _hondaBody.mainTexture = _textureHondaBlue;
        _MVAgustaBody.mainTexture = _textureMVAgustaBlue;
        // The garage cover, both banners, tools and the two hospitality materials come next, so
        // the environment pieces match the bikes.
        _garageTeamCover.mainTexture = _textureGarageCoverBlue;
        _garageTeamBanner1.mainTexture = _textureGarageBanner1Blue;
        _garageTeamBanner2.mainTexture = _textureGarageBanner2Blue;
        _garageTools.mainTexture = _textureGarageToolsBlue;
        _hospitalityBar.mainTexture = _textureHospitalityBarBlue;
        _hospitalityBuffetTablesSofa.mainTexture = _textureHospitalityBuffetTablesSofaBlue;
        // The staff wear and rider leather materials finish the 25 assignments. The black man
        // leather material gets its own blue texture rather than sharing the plain man leather.
        _crewChiefManWear.mainTexture = _textureCrewChiefManBlue;
        _crewChiefWomanWear.mainTexture = _textureCrewChiefWomanBlue;
        _mechanicsManWear.mainTexture = _textureMechanicsManBlue;
        _mechanicsWomanWear.mainTexture = _textureMechanicsWomanBlue;
        _rider1ManLeather.mainTexture = _textureRider1ManLeatherBlue;
        _rider1BlackManLeather.mainTexture = _textureRider1BlackManLeatherBlue;
        _rider1WomanLeather.mainTexture = _textureRider1WomanLeatherBlue;
        _rider2ManLeather.mainTexture = _textureRider2ManLeatherBlue;
        _rider2WomanLeather.mainTexture = _textureRider2WomanLeatherBlue;
    }

    /// <summary>
    /// This method assigns the 25 green textures to the same 25 materials, in the same order as
    /// ChooseBlueColor.
    /// </summary>
    public void ChooseGreenColor()
    {
        _PlayerTeamLowPolyBike.mainTexture = _textureLowPolyBikeGreen;
        _PlayerTeamLowPolyRider1.mainTexture = _textureLowPolyRider1Green;
        _PlayerTeamLowPolyRider2.mainTexture = _textureLowPolyRider2Green;
        _kawasakiBody.mainTexture = _textureKawasakiGreen;
        _ducatiBody.mainTexture = _textureDucatiGreen;
        _yamahaBody.mainTexture = _textureYamahaGreen;
        _apriliaBody.mainTexture = _textureApriliaGreen;
        _BMWBody.mainTexture = _textureBMWGreen;
        _hondaBody.mainTexture = _textureHondaGreen;
        _MVAgustaBody.mainTexture = _textureMVAgustaGreen;
        _garageTeamCover.mainTexture = _textureGarageCoverGreen;
        _garageTeamBanner1.mainTexture = _textureGarageBanner1Green;
        _garageTeamBanner2.mainTexture = _textureGarageBanner2Green;
        _garageTools.mainTexture = _textureGarageToolsGreen;
        _hospitalityBar.mainTexture = _textureHospitalityBarGreen;
        _hospitalityBuffetTablesSofa.mainTexture = _textureHospitalityBuffetTablesSofaGreen;
        _crewChiefManWear.mainTexture = _textureCrewChiefManGreen;
        _crewChiefWomanWear.mainTexture = _textureCrewChiefWomanGreen;
        _mechanicsManWear.mainTexture = _textureMechanicsManGreen;
        _mechanicsWomanWear.mainTexture = _textureMechanicsWomanGreen;
        _rider1ManLeather.mainTexture = _textureRider1ManLeatherGreen;
        _rider1BlackManLeather.mainTexture = _textureRider1BlackManLeatherGreen;
        _rider1WomanLeather.mainTexture = _textureRider1WomanLeatherGreen;
        _rider2ManLeather.mainTexture = _textureRider2ManLeatherGreen;
        _rider2WomanLeather.mainTexture = _textureRider2WomanLeatherGreen;
    }

    /// <summary>
    /// This method assigns the 25 orange textures. If an orange field is null, that material is
    /// left with a null main texture while the other 24 still change.
    /// </summary>
    public void ChooseOrangeColor()
    {
        _PlayerTeamLowPolyBike.mainTexture = _textureLowPolyBikeOrange;
        _PlayerTeamLowPolyRider1.mainTexture = _textureLowPolyRider1Orange;
        _PlayerTeamLowPolyRider2.mainTexture = _textureLowPolyRider2Orange;
        _kawasakiBody.mainTexture = _textureKawasakiOrange;
        _ducatiBody.mainTexture = _textureDucatiOrange;
        _yamahaBody.mainTexture = _textureYamahaOrange;
        _apriliaBody.mainTexture = _textureApriliaOrange;
        _BMWBody.mainTexture = _textureBMWOrange;
        _hondaBody.mainTexture = _textureHondaOrange;
        _MVAgustaBody.mainTexture = _textureMVAgustaOrange;
        _garageTeamCover.mainTexture = _textureGarageCoverOrange;
        _garageTeamBanner1.mainTexture = _textureGarageBanner1Orange;
        _garageTeamBanner2.mainTexture = _textureGarageBanner2Orange;
        _garageTools.mainTexture = _textureGarageToolsOrange;
        _hospitalityBar.mainTexture = _textureHospitalityBarOrange;
        _hospitalityBuffetTablesSofa.mainTexture = _textureHospitalityBuffetTablesSofaOrange;
        _crewChiefManWear.mainTexture = _textureCrewChiefManOrange;
        _crewChiefWomanWear.mainTexture = _textureCrewChiefWomanOrange;
        _mechanicsManWear.mainTexture = _textureMechanicsManOrange;
        _mechanicsWomanWear.mainTexture = _textureMechanicsWomanOrange;
        _rider1ManLeather.mainTexture = _textureRider1ManLeatherOrange;
        _rider1BlackManLeather.mainTexture = _textureRider1BlackManLeatherOrange;
        _rider1WomanLeather.mainTexture = _textureRider1WomanLeatherOrange;
        _rider2ManLeather.mainTexture = _textureRider2ManLeatherOrange;
        _rider2WomanLeather.mainTexture = _textureRider2WomanLeatherOrange;
    }

    /// <summary>
    /// This method assigns the 25 pink textures to the shared materials, replacing whichever colour
    /// was set last.
    /// </summary>
    public void ChoosePinkColor()
    {
        _PlayerTeamLowPolyBike.mainTexture = _textureLowPolyBikePink;
        _PlayerTeamLowPolyRider1.mainTexture = _textureLowPolyRider1Pink;
        _PlayerTeamLowPolyRider2.mainTexture = _textureLowPolyRider2Pink;
        _kawasakiBody.mainTexture = _textureKawasakiPink;
        _ducatiBody.mainTexture = _textureDucatiPink;
        _yamahaBody.mainTexture = _textureYamahaPink;
        _apriliaBody.mainTexture = _textureApriliaPink;
        _BMWBody.mainTexture = _textureBMWPink;
        _hondaBody.mainTexture = _textureHondaPink;
        _MVAgustaBody.mainTexture = _textureMVAgustaPink;
        _garageTeamCover.mainTexture = _textureGarageCoverPink;
        _garageTeamBanner1.mainTexture = _textureGarageBanner1Pink;
        _garageTeamBanner2.mainTexture = _textureGarageBanner2Pink;
        _garageTools.mainTexture = _textureGarageToolsPink;
        _hospitalityBar.mainTexture = _textureHospitalityBarPink;
        _hospitalityBuffetTablesSofa.mainTexture = _textureHospitalityBuffetTablesSofaPink;
        _crewChiefManWear.mainTexture = _textureCrewChiefManPink;
        _crewChiefWomanWear.mainTexture = _textureCrewChiefWomanPink;
        _mechanicsManWear.mainTexture = _textureMechanicsManPink;
        _mechanicsWomanWear.mainTexture = _textureMechanicsWomanPink;
        _rider1ManLeather.mainTexture = _textureRider1ManLeatherPink;
        _rider1BlackManLeather.mainTexture = _textureRider1BlackManLeatherPink;
        _rider1WomanLeather.mainTexture = _textureRider1WomanLeatherPink;
        _rider2ManLeather.mainTexture = _textureRider2ManLeatherPink;
        _rider2WomanLeather.mainTexture = _textureRider2WomanLeatherPink;
    }

    /// <summary>
    /// This method assigns the 25 red textures. It touches only material main textures and does not
    /// update GlobalManager.PlayerTeamColorString.
    /// </summary>
    public void ChooseRedColor()
    {
        _PlayerTeamLowPolyBike.mainTexture = _textureLowPolyBikeRed;
        _PlayerTeamLowPolyRider1.mainTexture = _textureLowPolyRider1Red;
        _PlayerTeamLowPolyRider2.mainTexture = _textureLowPolyRider2Red;
        _kawasakiBody.mainTexture = _textureKawasakiRed;
        _ducatiBody.mainTexture = _textureDucatiRed;
        _yamahaBody.mainTexture = _textureYamahaRed;
        _apriliaBody.mainTexture = _textureApriliaRed;
        _BMWBody.mainTexture = _textureBMWRed;
        _hondaBody.mainTexture = _textureHondaRed;
        _MVAgustaBody.mainTexture = _textureMVAgustaRed;
        _garageTeamCover.mainTexture = _textureGarageCoverRed;
        _garageTeamBanner1.mainTexture = _textureGarageBanner1Red;
        _garageTeamBanner2.mainTexture = _textureGarageBanner2Red;
        _garageTools.mainTexture = _textureGarageToolsRed;
        _hospitalityBar.mainTexture = _textureHospitalityBarRed;
        _hospitalityBuffetTablesSofa.mainTexture = _textureHospitalityBuffetTablesSofaRed;
        _crewChiefManWear.mainTexture = _textureCrewChiefManRed;
        _crewChiefWomanWear.mainTexture = _textureCrewChiefWomanRed;
        _mechanicsManWear.mainTexture = _textureMechanicsManRed;
        _mechanicsWomanWear.mainTexture = _textureMechanicsWomanRed;
        _rider1ManLeather.mainTexture = _textureRider1ManLeatherRed;
        _rider1BlackManLeather.mainTexture = _textureRider1BlackManLeatherRed;
        _rider1WomanLeather.mainTexture = _textureRider1WomanLeatherRed;
        _rider2ManLeather.mainTexture = _textureRider2ManLeatherRed;
        _rider2WomanLeather.mainTexture = _textureRider2WomanLeatherRed;
    }

    /// <summary>
    /// This method assigns the 25 yellow textures. It is the last of the six public Choose methods,
    /// each of which writes to all 25 materials.
    /// </summary>
    public void ChooseYellowColor()
    {
        _PlayerTeamLowPolyBike.mainTexture = _textureLowPolyBikeYellow;
        _PlayerTeamLowPolyRider1.mainTexture = _textureLowPolyRider1Yellow;
        _PlayerTeamLowPolyRider2.mainTexture = _textureLowPolyRider2Yellow;
        _kawasakiBody.mainTexture = _textureKawasakiYellow;
        _ducatiBody.mainTexture = _textureDucatiYellow;
        _yamahaBody.mainTexture = _textureYamahaYellow;
        _apriliaBody.mainTexture = _textureApriliaYellow;
        _BMWBody.mainTexture = _textureBMWYellow;
        _hondaBody.mainTexture = _textureHondaYellow;
        _MVAgustaBody.mainTexture = _textureMVAgustaYellow;
        _garageTeamCover.mainTexture = _textureGarageCoverYellow;
        _garageTeamBanner1.mainTexture = _textureGarageBanner1Yellow;
        _garageTeamBanner2.mainTexture = _textureGarageBanner2Yellow;
        _garageTools.mainTexture = _textureGarageToolsYellow;
        _hospitalityBar.mainTexture = _textureHospitalityBarYellow;
        _hospitalityBuffetTablesSofa.mainTexture = _textureHospitalityBuffetTablesSofaYellow;
        _crewChiefManWear.mainTexture = _textureCrewChiefManYellow;
        _crewChiefWomanWear.mainTexture = _textureCrewChiefWomanYellow;
        _mechanicsManWear.mainTexture = _textureMechanicsManYellow;
        _mechanicsWomanWear.mainTexture = _textureMechanicsWomanYellow;
        _rider1ManLeather.mainTexture = _textureRider1ManLeatherYellow;
        _rider1BlackManLeather.mainTexture = _textureRider1BlackManLeatherYellow;
        _rider1WomanLeather.mainTexture = _textureRider1WomanLeatherYellow;
        _rider2ManLeather.mainTexture = _textureRider2ManLeatherYellow;
        _rider2WomanLeather.mainTexture = _textureRider2WomanLeatherYellow;
    }

    /// <summary>
    /// This method keeps one colour's textures and releases the other five sets, based on the team
    /// colour string. It needs Awake to have loaded all six sets. For example, with "Red" the
    /// switch calls the five Unload methods for the other colours: 5 × 25 = 125 UnloadAsset calls,
    /// leaving the 25 red textures.
    /// </summary>
    public void UnloadOtherColors()
    {
        // The string comparison is exact and case-sensitive. Only "Blue", "Green", "Orange",
        // "Pink", "Red" and "Yellow" match. Any other value, including null or "blue", matches no
        // case, so nothing is unloaded and all 150 textures stay loaded.
        switch (GlobalManager.PlayerTeamColorString)
        {
            // Each case calls the Unload methods for the five colours other than its own. No case
            // unloads its own colour, so the chosen set is never released here.
            case "Blue":
                UnloadGreenColor();
                UnloadOrangeColor();
                UnloadPinkColor();
                UnloadRedColor();
                UnloadYellowColor();
                break;

            // With "Green", blue is unloaded first and the remaining four follow in the fixed
            // order orange, pink, red, yellow.
            case "Green":
                UnloadBlueColor();
                UnloadOrangeColor();
                UnloadPinkColor();
                UnloadRedColor();
                UnloadYellowColor();
                break;

            // With "Orange", the blue and green sets are released before pink, red and yellow.
            // Orange itself is kept.
            case "Orange":
                UnloadBlueColor();
                UnloadGreenColor();
                UnloadPinkColor();
                UnloadRedColor();
                UnloadYellowColor();
                break;

            // With "Pink", the other five are released in the same fixed order with pink left out.
            case "Pink":
                UnloadBlueColor();
                UnloadGreenColor();
                UnloadOrangeColor();
                UnloadRedColor();
                UnloadYellowColor();
                break;

            // With "Red", yellow is the last set released, and the red set stays available for
            // ChooseRedColor.
            case "Red":
                UnloadBlueColor();
                UnloadGreenColor();
                UnloadOrangeColor();
                UnloadPinkColor();
                UnloadYellowColor();
                break;

            // With "Yellow", the Unload calls run from blue through red and UnloadYellowColor is
            // never called. The break ends the switch after these calls, as it does in every case.
            case "Yellow":
                UnloadBlueColor();
                UnloadGreenColor();
                UnloadOrangeColor();
                UnloadPinkColor();
                UnloadRedColor();
                break;
        }
    }
}
