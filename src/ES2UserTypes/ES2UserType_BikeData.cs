/*
 * Saves and loads a BikeData. The Unity properties useGUILayout, enabled, tag, name and hideFlags
 * come first. Then come the five nested parts, each passed to the writer under its own type, and
 * last the hasAlreadyWonPoints flag. Read(reader) obtains its target through GetOrCreate instead
 * of new. It then fills that target with the targeted Read, which must keep Write's eleven-step
 * order.
 */
using UnityEngine;

public class ES2UserType_BikeData : ES2Type
{
    public ES2UserType_BikeData() : base(typeof(BikeData))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        BikeData bike = (BikeData)obj;
        writer.Write<bool>(bike.useGUILayout);
        writer.Write<bool>(bike.enabled);
        writer.Write<string>(bike.tag);
        writer.Write<string>(bike.name);
        writer.Write<HideFlags>(bike.hideFlags);
        writer.Write<BikeInformation>(bike.Information);
        writer.Write<BikeCharacteristics>(bike.Characteristics);
        writer.Write<BikeStatistics>(bike.Statistics);
        writer.Write<BikeTraits>(bike.Traits);
        writer.Write<BikeHealthStatus>(bike.HealthStatus);
        writer.Write<bool>(bike.hasAlreadyWonPoints);
    }

    public override object Read(ES2Reader reader)
    {
        // The nested types' handlers use new, but this one goes through the base's GetOrCreate.
        BikeData bike = GetOrCreate<BikeData>();
        Read(reader, bike);
        return bike;
    }

    public override void Read(ES2Reader reader, object target)
    {
        BikeData bike = (BikeData)target;
        bike.useGUILayout = reader.Read<bool>();
        bike.enabled = reader.Read<bool>();
        bike.tag = reader.Read<string>();
        bike.name = reader.Read<string>();
        bike.hideFlags = reader.Read<HideFlags>();
        bike.Information = reader.Read<BikeInformation>();
        bike.Characteristics = reader.Read<BikeCharacteristics>();
        bike.Statistics = reader.Read<BikeStatistics>();
        bike.Traits = reader.Read<BikeTraits>();
        bike.HealthStatus = reader.Read<BikeHealthStatus>();
        bike.hasAlreadyWonPoints = reader.Read<bool>();
    }
}
