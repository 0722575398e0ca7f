/*
 * Serializes a CrewChiefMoraleStatus as three booleans in High, Medium, Low order. The
 * parameterless Read builds a fresh instance and fills it through the two-argument Read.
 */
using TaldeNix.GALMELIA.Behaviours.Managers;

public class ES2UserType_CrewChiefMoraleStatus : ES2Type
{
    public ES2UserType_CrewChiefMoraleStatus() : base(typeof(CrewChiefMoraleStatus))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        CrewChiefMoraleStatus morale = (CrewChiefMoraleStatus)obj;
        // The three flags are written and read independently, so nothing here keeps only one of
        // them true.
        writer.Write<bool>(morale.High);
        writer.Write<bool>(morale.Medium);
        writer.Write<bool>(morale.Low);
    }

    public override object Read(ES2Reader reader)
    {
        CrewChiefMoraleStatus morale = new CrewChiefMoraleStatus();
        Read(reader, morale);
        return morale;
    }

    public override void Read(ES2Reader reader, object target)
    {
        CrewChiefMoraleStatus morale = (CrewChiefMoraleStatus)target;
        morale.High = reader.Read<bool>();
        morale.Medium = reader.Read<bool>();
        morale.Low = reader.Read<bool>();
    }
}
