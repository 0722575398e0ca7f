/// <summary>
/// Saves and loads a CrewChiefContractStatus as four bools, Hired, HiredInOtherTeam, Available and
/// Unavailable, in that order. Read(reader) creates a new object and fills it through Read(reader,
/// target). The flags are stored separately, so nothing here keeps exactly one of them true, and a
/// state with two true values round-trips as it is.
/// </summary>
public class ES2UserType_CrewChiefContractStatus : ES2Type
{
    public ES2UserType_CrewChiefContractStatus() : base(typeof(CrewChiefContractStatus))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        CrewChiefContractStatus contractStatus = (CrewChiefContractStatus)obj;
        writer.Write<bool>(contractStatus.Hired);
        writer.Write<bool>(contractStatus.HiredInOtherTeam);
        writer.Write<bool>(contractStatus.Available);
        writer.Write<bool>(contractStatus.Unavailable);
    }

    public override object Read(ES2Reader reader)
    {
        CrewChiefContractStatus contractStatus = new CrewChiefContractStatus();
        Read(reader, contractStatus);
        return contractStatus;
    }

    public override void Read(ES2Reader reader, object target)
    {
        CrewChiefContractStatus contractStatus = (CrewChiefContractStatus)target;
        contractStatus.Hired = reader.Read<bool>();
        contractStatus.HiredInOtherTeam = reader.Read<bool>();
        contractStatus.Available = reader.Read<bool>();
        contractStatus.Unavailable = reader.Read<bool>();
    }
}
