/*
 * Saves PlayerTeamSponsors as two sponsor slots, each a SponsorData followed by its hired flag,
 * and reads them back in that interleaved order.
 */
using TaldeNix.GALMELIA.Data;

public class ES2UserType_PlayerTeamSponsors : ES2Type
{
    public ES2UserType_PlayerTeamSponsors() : base(typeof(PlayerTeamSponsors))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        PlayerTeamSponsors sponsors = (PlayerTeamSponsors)obj;
        // SponsorData goes through the writer's generic Write, so its fields come from the
        // serializer registered for that type and sit between the hired flags here.
        writer.Write<SponsorData>(sponsors.Sponsor1);
        writer.Write<bool>(sponsors.Sponsor1Hired);
        writer.Write<SponsorData>(sponsors.Sponsor2);
        writer.Write<bool>(sponsors.Sponsor2Hired);
    }

    public override object Read(ES2Reader reader)
    {
        PlayerTeamSponsors sponsors = new PlayerTeamSponsors();
        Read(reader, sponsors);
        return sponsors;
    }

    public override void Read(ES2Reader reader, object target)
    {
        PlayerTeamSponsors sponsors = (PlayerTeamSponsors)target;
        sponsors.Sponsor1 = reader.Read<SponsorData>();
        sponsors.Sponsor1Hired = reader.Read<bool>();
        sponsors.Sponsor2 = reader.Read<SponsorData>();
        sponsors.Sponsor2Hired = reader.Read<bool>();
    }
}
