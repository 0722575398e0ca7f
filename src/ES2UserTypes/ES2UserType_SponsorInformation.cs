/*
 * Saves and loads a SponsorInformation as SponsorID, Name, MonthlyFunding and Tier, the last
 * passed as the enum RosterManager.Tiers that this using brings in. Read(reader) creates a new
 * object and fills it through Read(reader, target). That Read must keep Write's order: the int,
 * the string, the int, then the enum.
 */
using TaldeNix.GALMELIA.Behaviours.Managers;

public class ES2UserType_SponsorInformation : ES2Type
{
    public ES2UserType_SponsorInformation() : base(typeof(SponsorInformation))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        SponsorInformation information = (SponsorInformation)obj;
        writer.Write<int>(information.SponsorID);
        writer.Write<string>(information.Name);
        writer.Write<int>(information.MonthlyFunding);
        writer.Write<RosterManager.Tiers>(information.Tier);
    }

    public override object Read(ES2Reader reader)
    {
        SponsorInformation information = new SponsorInformation();
        Read(reader, information);
        return information;
    }

    public override void Read(ES2Reader reader, object target)
    {
        SponsorInformation information = (SponsorInformation)target;
        information.SponsorID = reader.Read<int>();
        information.Name = reader.Read<string>();
        information.MonthlyFunding = reader.Read<int>();
        information.Tier = reader.Read<RosterManager.Tiers>();
    }
}
