/// <summary>
/// Saves and loads a BikeCharacteristics as six floats: the three current values first, then their
/// Base counterparts. Read(reader) makes a new object and fills it through Read(reader, target), so
/// only Write and the targeted Read hold the field order.
/// </summary>
public class ES2UserType_BikeCharacteristics : ES2Type
{
    public ES2UserType_BikeCharacteristics() : base(typeof(BikeCharacteristics))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        BikeCharacteristics characteristics = (BikeCharacteristics)obj;
        writer.Write<float>(characteristics.CornerEntry);
        writer.Write<float>(characteristics.CornerExit);
        writer.Write<float>(characteristics.TopSpeed);
        writer.Write<float>(characteristics.BaseCornerEntry);
        writer.Write<float>(characteristics.BaseCornerExit);
        writer.Write<float>(characteristics.BaseTopSpeed);
    }

    public override object Read(ES2Reader reader)
    {
        BikeCharacteristics characteristics = new BikeCharacteristics();
        Read(reader, characteristics);
        return characteristics;
    }

    public override void Read(ES2Reader reader, object target)
    {
        BikeCharacteristics characteristics = (BikeCharacteristics)target;
        // This must follow Write's order exactly. Reading TopSpeed before CornerExit would load a
        // saved CornerExit of 0.8 into TopSpeed.
        characteristics.CornerEntry = reader.Read<float>();
        characteristics.CornerExit = reader.Read<float>();
        characteristics.TopSpeed = reader.Read<float>();
        characteristics.BaseCornerEntry = reader.Read<float>();
        characteristics.BaseCornerExit = reader.Read<float>();
        characteristics.BaseTopSpeed = reader.Read<float>();
    }
}
