/*
 * Serializes the top-level PlayerTeamData component: first its Unity MonoBehaviour state
 * (useGUILayout, enabled, tag, name, hideFlags), then seven nested objects for team information,
 * the two team slots, economics, sponsors, statistics and progression. Each nested object goes
 * through the writer's generic Write, so its layout is set by the ES2Type registered for its type,
 * such as the ones in this set, and becomes part of this record. Reading walks the same sequence,
 * and the two-argument Read replaces each nested reference with a newly read object.
 */
using TaldeNix.GALMELIA.Data;
using UnityEngine;

public class ES2UserType_PlayerTeamData : ES2Type
{
    public ES2UserType_PlayerTeamData() : base(typeof(PlayerTeamData))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        PlayerTeamData teamData = (PlayerTeamData)obj;
        writer.Write<bool>(teamData.useGUILayout);
        writer.Write<bool>(teamData.enabled);
        writer.Write<string>(teamData.tag);
        writer.Write<string>(teamData.name);
        writer.Write<HideFlags>(teamData.hideFlags);
        writer.Write<PlayerTeamInformation>(teamData.PlayerTeamInformation);
        writer.Write<PlayerTeamTeam1>(teamData.PlayerTeamTeam1);
        writer.Write<PlayerTeamTeam2>(teamData.PlayerTeamTeam2);
        writer.Write<PlayerTeamEconomics>(teamData.PlayerTeamEconomics);
        writer.Write<PlayerTeamSponsors>(teamData.PlayerTeamSponsors);
        writer.Write<PlayerTeamStatistics>(teamData.PlayerTeamStatistics);
        writer.Write<PlayerProgression>(teamData.PlayerProgression);
    }

    public override object Read(ES2Reader reader)
    {
        // GetOrCreate supplies the component, since a MonoBehaviour cannot be made with new.
        PlayerTeamData teamData = GetOrCreate<PlayerTeamData>();
        Read(reader, teamData);
        return teamData;
    }

    public override void Read(ES2Reader reader, object target)
    {
        PlayerTeamData teamData = (PlayerTeamData)target;
        teamData.useGUILayout = reader.Read<bool>();
        teamData.enabled = reader.Read<bool>();
        teamData.tag = reader.Read<string>();
        teamData.name = reader.Read<string>();
        teamData.hideFlags = reader.Read<HideFlags>();
        teamData.PlayerTeamInformation = reader.Read<PlayerTeamInformation>();
        teamData.PlayerTeamTeam1 = reader.Read<PlayerTeamTeam1>();
        teamData.PlayerTeamTeam2 = reader.Read<PlayerTeamTeam2>();
        teamData.PlayerTeamEconomics = reader.Read<PlayerTeamEconomics>();
        teamData.PlayerTeamSponsors = reader.Read<PlayerTeamSponsors>();
        teamData.PlayerTeamStatistics = reader.Read<PlayerTeamStatistics>();
        teamData.PlayerProgression = reader.Read<PlayerProgression>();
    }
}
