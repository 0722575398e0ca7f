/// <summary>
/// Saves and loads a CrewChiefHealthStatus as four bools, Ok, Injured, Ill and Dead, written and
/// read in that order. Read(reader) creates a new object and hands it to Read(reader, target), so a
/// caller can also refill an existing instance.
/// </summary>
public class ES2UserType_CrewChiefHealthStatus : ES2Type
{
    public ES2UserType_CrewChiefHealthStatus() : base(typeof(CrewChiefHealthStatus))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        CrewChiefHealthStatus health = (CrewChiefHealthStatus)obj;
        writer.Write<bool>(health.Ok);
        writer.Write<bool>(health.Injured);
        writer.Write<bool>(health.Ill);
        writer.Write<bool>(health.Dead);
    }

    public override object Read(ES2Reader reader)
    {
        CrewChiefHealthStatus health = new CrewChiefHealthStatus();
        Read(reader, health);
        return health;
    }

    public override void Read(ES2Reader reader, object target)
    {
        CrewChiefHealthStatus health = (CrewChiefHealthStatus)target;
        health.Ok = reader.Read<bool>();
        health.Injured = reader.Read<bool>();
        health.Ill = reader.Read<bool>();
        health.Dead = reader.Read<bool>();
    }
}
