/// <summary>
/// Saves and loads a SponsorContractStatus as four bools, Hired, HiredInOtherTeam, Available and
/// Unavailable, in the same order as the crew chief contract handler. Read(reader) creates a new
/// object and fills it through Read(reader, target). Each flag is stored independently, so any mix
/// of values comes back as saved.
/// </summary>
public class ES2UserType_SponsorContractStatus : ES2Type
{
    public ES2UserType_SponsorContractStatus() : base(typeof(SponsorContractStatus))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        SponsorContractStatus contractStatus = (SponsorContractStatus)obj;
        writer.Write<bool>(contractStatus.Hired);
        writer.Write<bool>(contractStatus.HiredInOtherTeam);
        writer.Write<bool>(contractStatus.Available);
        writer.Write<bool>(contractStatus.Unavailable);
    }

    public override object Read(ES2Reader reader)
    {
        SponsorContractStatus contractStatus = new SponsorContractStatus();
        Read(reader, contractStatus);
        return contractStatus;
    }

    public override void Read(ES2Reader reader, object target)
    {
        SponsorContractStatus contractStatus = (SponsorContractStatus)target;
        contractStatus.Hired = reader.Read<bool>();
        contractStatus.HiredInOtherTeam = reader.Read<bool>();
        contractStatus.Available = reader.Read<bool>();
        contractStatus.Unavailable = reader.Read<bool>();
    }
}
