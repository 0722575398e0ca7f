/// <summary>
/// Three independent morale flags stored by position; Read takes them back in Write's order, and
/// any mix of them is kept as saved.
/// </summary>
public class ES2UserType_RiderMoraleStatus : ES2Type
{
    public ES2UserType_RiderMoraleStatus() : base(typeof(RiderMoraleStatus))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        RiderMoraleStatus morale = (RiderMoraleStatus)obj;
        writer.Write<bool>(morale.High);
        writer.Write<bool>(morale.Medium);
        writer.Write<bool>(morale.Low);
    }

    public override object Read(ES2Reader reader)
    {
        RiderMoraleStatus morale = new RiderMoraleStatus();
        Read(reader, morale);
        return morale;
    }

    public override void Read(ES2Reader reader, object target)
    {
        RiderMoraleStatus morale = (RiderMoraleStatus)target;
        morale.High = reader.Read<bool>();
        morale.Medium = reader.Read<bool>();
        morale.Low = reader.Read<bool>();
    }
}
