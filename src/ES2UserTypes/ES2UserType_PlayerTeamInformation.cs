/*
 * Serializes PlayerTeamInformation: the team name, its colour both as a UnityEngine Color and as a
 * string, the country string and an int logo ID, read back in the same order.
 */
using TaldeNix.GALMELIA.Data;
using UnityEngine;

public class ES2UserType_PlayerTeamInformation : ES2Type
{
    public ES2UserType_PlayerTeamInformation() : base(typeof(PlayerTeamInformation))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        PlayerTeamInformation information = (PlayerTeamInformation)obj;
        writer.Write<string>(information.PlayerTeamNameString);
        // The Color and its string form are saved separately, so loading restores both as written
        // and does not rebuild one from the other.
        writer.Write<Color>(information.PlayerTeamColorColor);
        writer.Write<string>(information.PlayerTeamColorString);
        writer.Write<string>(information.PlayerTeamCountryString);
        writer.Write<int>(information.PlayerTeamLogoID);
    }

    public override object Read(ES2Reader reader)
    {
        PlayerTeamInformation information = new PlayerTeamInformation();
        Read(reader, information);
        return information;
    }

    public override void Read(ES2Reader reader, object target)
    {
        PlayerTeamInformation information = (PlayerTeamInformation)target;
        information.PlayerTeamNameString = reader.Read<string>();
        information.PlayerTeamColorColor = reader.Read<Color>();
        information.PlayerTeamColorString = reader.Read<string>();
        information.PlayerTeamCountryString = reader.Read<string>();
        // The logo ID is read last, matching its position in Write.
        information.PlayerTeamLogoID = reader.Read<int>();
    }
}
