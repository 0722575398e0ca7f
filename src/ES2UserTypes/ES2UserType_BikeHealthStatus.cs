/// <summary>
/// Saves and loads a BikeHealthStatus as three bools, Ok, Damaged and Destroyed, written and read
/// in that order. Each flag is stored on its own, so any combination, including all three false,
/// round-trips unchanged.
/// </summary>
public class ES2UserType_BikeHealthStatus : ES2Type
{
    public ES2UserType_BikeHealthStatus() : base(typeof(BikeHealthStatus))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        BikeHealthStatus health = (BikeHealthStatus)obj;
        writer.Write<bool>(health.Ok);
        writer.Write<bool>(health.Damaged);
        writer.Write<bool>(health.Destroyed);
    }

    public override object Read(ES2Reader reader)
    {
        BikeHealthStatus health = new BikeHealthStatus();
        Read(reader, health);
        return health;
    }

    public override void Read(ES2Reader reader, object target)
    {
        BikeHealthStatus health = (BikeHealthStatus)target;
        health.Ok = reader.Read<bool>();
        health.Damaged = reader.Read<bool>();
        health.Destroyed = reader.Read<bool>();
    }
}
