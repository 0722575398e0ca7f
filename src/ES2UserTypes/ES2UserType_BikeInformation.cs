/// <summary>
/// Saves and loads a BikeInformation as BikeID, Manufacturer, Name, Year, MonthlyCost and Country,
/// mixing ints and strings. Read(reader) creates a new object and fills it through Read(reader,
/// target).
/// </summary>
public class ES2UserType_BikeInformation : ES2Type
{
    public ES2UserType_BikeInformation() : base(typeof(BikeInformation))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        BikeInformation information = (BikeInformation)obj;
        writer.Write<int>(information.BikeID);
        writer.Write<string>(information.Manufacturer);
        writer.Write<string>(information.Name);
        writer.Write<int>(information.Year);
        writer.Write<int>(information.MonthlyCost);
        writer.Write<string>(information.Country);
    }

    public override object Read(ES2Reader reader)
    {
        BikeInformation information = new BikeInformation();
        Read(reader, information);
        return information;
    }

    public override void Read(ES2Reader reader, object target)
    {
        BikeInformation information = (BikeInformation)target;
        // Each Read<T> must use the same type and position as the matching Write<T> call. Year and
        // MonthlyCost are both ints, so they could be swapped without a type clash and would load
        // silently into each other.
        information.BikeID = reader.Read<int>();
        information.Manufacturer = reader.Read<string>();
        information.Name = reader.Read<string>();
        information.Year = reader.Read<int>();
        information.MonthlyCost = reader.Read<int>();
        information.Country = reader.Read<string>();
    }
}
