/*
 * Saves and loads a RiderInformation as ten values: RiderID, Gender, Name, RaceNumber, Age,
 * MonthlyWage, BaseMonthlyWage, Country, Tier and IsRider1. Gender and Tier use the enums
 * RosterManager.Gender and RosterManager.Tiers, which this using brings in, and go to the writer
 * under those types. Read(reader) fills a new object through Read(reader, target).
 */
using TaldeNix.GALMELIA.Behaviours.Managers;

public class ES2UserType_RiderInformation : ES2Type
{
    public ES2UserType_RiderInformation() : base(typeof(RiderInformation))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        RiderInformation information = (RiderInformation)obj;
        writer.Write<int>(information.RiderID);
        writer.Write<RosterManager.Gender>(information.Gender);
        writer.Write<string>(information.Name);
        writer.Write<int>(information.RaceNumber);
        writer.Write<int>(information.Age);
        writer.Write<int>(information.MonthlyWage);
        writer.Write<int>(information.BaseMonthlyWage);
        writer.Write<string>(information.Country);
        writer.Write<RosterManager.Tiers>(information.Tier);
        writer.Write<bool>(information.IsRider1);
    }

    public override object Read(ES2Reader reader)
    {
        RiderInformation information = new RiderInformation();
        Read(reader, information);
        return information;
    }

    public override void Read(ES2Reader reader, object target)
    {
        RiderInformation information = (RiderInformation)target;
        information.RiderID = reader.Read<int>();
        information.Gender = reader.Read<RosterManager.Gender>();
        information.Name = reader.Read<string>();
        information.RaceNumber = reader.Read<int>();
        information.Age = reader.Read<int>();
        // MonthlyWage and BaseMonthlyWage are both ints in adjacent slots. Swapping them here
        // without doing the same in Write would load a saved wage of 500 into BaseMonthlyWage with
        // no error.
        information.MonthlyWage = reader.Read<int>();
        information.BaseMonthlyWage = reader.Read<int>();
        information.Country = reader.Read<string>();
        information.Tier = reader.Read<RosterManager.Tiers>();
        information.IsRider1 = reader.Read<bool>();
    }
}
