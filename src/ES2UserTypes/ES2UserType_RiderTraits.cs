/// <summary>
/// Saves and loads a RiderTraits as five bools, QuickStarter, LateBird, RainMaster, SundayMan and
/// TireManager, in that order. Read(reader) creates a new object and fills it through Read(reader,
/// target). The layout is the same as the bike traits handler's, though each handler is tied to its
/// own type through the base constructor.
/// </summary>
public class ES2UserType_RiderTraits : ES2Type
{
    public ES2UserType_RiderTraits() : base(typeof(RiderTraits))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        RiderTraits traits = (RiderTraits)obj;
        writer.Write<bool>(traits.QuickStarter);
        writer.Write<bool>(traits.LateBird);
        writer.Write<bool>(traits.RainMaster);
        writer.Write<bool>(traits.SundayMan);
        writer.Write<bool>(traits.TireManager);
    }

    public override object Read(ES2Reader reader)
    {
        RiderTraits traits = new RiderTraits();
        Read(reader, traits);
        return traits;
    }

    public override void Read(ES2Reader reader, object target)
    {
        RiderTraits traits = (RiderTraits)target;
        traits.QuickStarter = reader.Read<bool>();
        traits.LateBird = reader.Read<bool>();
        traits.RainMaster = reader.Read<bool>();
        traits.SundayMan = reader.Read<bool>();
        traits.TireManager = reader.Read<bool>();
    }
}
