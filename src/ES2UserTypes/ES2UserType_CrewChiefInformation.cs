/*
 * Saves and restores a CrewChiefInformation by writing its seven fields to an Easy Save 2 writer
 * and reading them back in the same order. Write and the two-argument Read must stay in step,
 * because the stream holds values only and no field names.
 */
using TaldeNix.GALMELIA.Behaviours.Managers;

public class ES2UserType_CrewChiefInformation : ES2Type
{
    public ES2UserType_CrewChiefInformation() : base(typeof(CrewChiefInformation))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        CrewChiefInformation information = (CrewChiefInformation)obj;
        writer.Write<int>(information.CrewChiefID);
        writer.Write<string>(information.Name);
        writer.Write<int>(information.Age);
        writer.Write<int>(information.MonthlyWage);
        writer.Write<int>(information.BaseMonthlyWage);
        writer.Write<string>(information.Country);
        // Tier is written last, as a RosterManager.Tiers enum. Reordering or inserting a field
        // here shifts every later value when older saves are read.
        writer.Write<RosterManager.Tiers>(information.Tier);
    }

    public override object Read(ES2Reader reader)
    {
        CrewChiefInformation information = new CrewChiefInformation();
        Read(reader, information);
        return information;
    }

    public override void Read(ES2Reader reader, object target)
    {
        CrewChiefInformation information = (CrewChiefInformation)target;
        information.CrewChiefID = reader.Read<int>();
        information.Name = reader.Read<string>();
        information.Age = reader.Read<int>();
        information.MonthlyWage = reader.Read<int>();
        information.BaseMonthlyWage = reader.Read<int>();
        information.Country = reader.Read<string>();
        information.Tier = reader.Read<RosterManager.Tiers>();
    }
}
