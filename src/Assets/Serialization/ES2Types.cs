/*
 * Converts four rider data types to and from a save stream by implementing ES2Type for each one.
 * Each Write pushes fields in a fixed sequence, and the matching Read pulls them back in that same
 * sequence, because nothing in the stream names the fields. The one-argument Read builds an
 * instance and hands it to the two-argument Read, which fills that instance in place. The
 * RiderData converter writes the other three types as nested values, so its layout also depends on
 * their converters.
 */
using UnityEngine;

public class ES2UserType_RiderCharacteristics : ES2Type
{
    public ES2UserType_RiderCharacteristics() : base(typeof(RiderCharacteristics))
    {
    }

    /// <summary>
    /// Field order here is the stream layout: six floats, the current values first and then the
    /// base values. Moving or adding a field here without the same change in Read shifts every
    /// later value. For example, an extra float before TopSpeed would be read back as TopSpeed, and
    /// TopSpeed would land in BaseCornerEntry.
    /// </summary>
    public override void Write(object obj, ES2Writer writer)
    {
        RiderCharacteristics data = (RiderCharacteristics)obj;
        writer.Write(data.CornerEntry);
        writer.Write(data.CornerExit);
        writer.Write(data.TopSpeed);
        writer.Write(data.BaseCornerEntry);
        writer.Write(data.BaseCornerExit);
        writer.Write(data.BaseTopSpeed);
    }

    /// <summary>
    /// Creates a fresh instance and delegates to the overload below, so both read paths share one
    /// field sequence.
    /// </summary>
    public override object Read(ES2Reader reader)
    {
        RiderCharacteristics obj = new RiderCharacteristics();
        Read(reader, obj);
        return obj;
    }

    /// <summary>
    /// Overwrites the given object's six floats in place; the object must already be a
    /// RiderCharacteristics or the cast throws.
    /// </summary>
    public override void Read(ES2Reader reader, object c)
    {
        RiderCharacteristics obj = (RiderCharacteristics)c;
        obj.CornerEntry = reader.Read<float>();
        obj.CornerExit = reader.Read<float>();
        obj.TopSpeed = reader.Read<float>();
        obj.BaseCornerEntry = reader.Read<float>();
        obj.BaseCornerExit = reader.Read<float>();
        obj.BaseTopSpeed = reader.Read<float>();
    }

}

public class ES2UserType_RiderContractStatus : ES2Type
{
    public ES2UserType_RiderContractStatus() : base(typeof(RiderContractStatus))
    {
    }

    /// <summary>
    /// Writes the four flags as separate bools; nothing here keeps them mutually exclusive, so any
    /// combination round-trips as stored.
    /// </summary>
    public override void Write(object obj, ES2Writer writer)
    {
        RiderContractStatus data = (RiderContractStatus)obj;
        writer.Write(data.Hired);
        writer.Write(data.HiredInOtherTeam);
        writer.Write(data.Available);
        writer.Write(data.Unavailable);
    }

    public override object Read(ES2Reader reader)
    {
        RiderContractStatus obj = new RiderContractStatus();
        Read(reader, obj);
        return obj;
    }

    /// <summary>
    /// Reads the flags back in write order; swapping two lines would silently swap their meanings,
    /// for example Hired with HiredInOtherTeam.
    /// </summary>
    public override void Read(ES2Reader reader, object c)
    {
        RiderContractStatus obj = (RiderContractStatus)c;
        obj.Hired = reader.Read<bool>();
        obj.HiredInOtherTeam = reader.Read<bool>();
        obj.Available = reader.Read<bool>();
        obj.Unavailable = reader.Read<bool>();
    }

}

public class ES2UserType_RiderData : ES2Type
{
    public ES2UserType_RiderData() : base(typeof(RiderData))
    {
    }

    /// <summary>
    /// The layout is positional: scalars first, then the strings and HideFlags, then nested rider
    /// objects, then three float arrays and the tire choice int. Read below must follow the same 27
    /// steps.
    /// </summary>
    public override void Write(object obj, ES2Writer writer)
    {
        RiderData data = (RiderData)obj;
        writer.Write(data.raceTime);
        writer.Write(data.HasCrashed);
        writer.Write(data.HasCrashedInBlackFlagLap);
        writer.Write(data.CrashSpeed);
        writer.Write(data.NumberOfLapsFinished);
        writer.Write(data.BestFreePracticeTime);
        writer.Write(data.BestQualifyingTime);
        writer.Write(data.OrderInStartingGrid);
        writer.Write(data.HadEngineFailure);
        writer.Write(data.HadPartFailure);
        writer.Write(data.HadFlatTire);
        writer.Write(data.useGUILayout);
        writer.Write(data.enabled);
        writer.Write(data.tag);
        writer.Write(data.name);
        writer.Write(data.hideFlags);
        // Nested values are encoded by the converters for their types, so a layout change in
        // ES2UserType_RiderCharacteristics also changes what this stream holds.
        writer.Write(data.Information);
        writer.Write(data.Characteristics);
        writer.Write(data.Traits);
        writer.Write(data.Statistics);
        writer.Write(data.ContractStatus);
        writer.Write(data.HealthStatus);
        writer.Write(data.MoraleStatus);
        writer.Write(data.freePracticeLapTimes);
        writer.Write(data.bestFreePracticeLapTimes);
        writer.Write(data.qualifyingTimes);
        writer.Write(data.startTireChoice);
    }

    /// <summary>
    /// Unlike the other converters, this one obtains the instance through GetOrCreate rather than
    /// new.
    /// </summary>
    public override object Read(ES2Reader reader)
    {
        RiderData obj = GetOrCreate<RiderData>();
        Read(reader, obj);
        return obj;
    }

    public override void Read(ES2Reader reader, object c)
    {
        RiderData obj = (RiderData)c;
        obj.raceTime = reader.Read<float>();
        obj.HasCrashed = reader.Read<bool>();
        obj.HasCrashedInBlackFlagLap = reader.Read<bool>();
        obj.CrashSpeed = reader.Read<float>();
        obj.NumberOfLapsFinished = reader.Read<int>();
        obj.BestFreePracticeTime = reader.Read<float>();
        obj.BestQualifyingTime = reader.Read<float>();
        obj.OrderInStartingGrid = reader.Read<int>();
        obj.HadEngineFailure = reader.Read<bool>();
        obj.HadPartFailure = reader.Read<bool>();
        obj.HadFlatTire = reader.Read<bool>();
        obj.useGUILayout = reader.Read<bool>();
        obj.enabled = reader.Read<bool>();
        obj.tag = reader.Read<string>();
        obj.name = reader.Read<string>();
        obj.hideFlags = reader.Read<HideFlags>();
        obj.Information = reader.Read<RiderInformation>();
        obj.Characteristics = reader.Read<RiderCharacteristics>();
        obj.Traits = reader.Read<RiderTraits>();
        obj.Statistics = reader.Read<RiderStatistics>();
        obj.ContractStatus = reader.Read<RiderContractStatus>();
        obj.HealthStatus = reader.Read<RiderHealthStatus>();
        obj.MoraleStatus = reader.Read<RiderMoraleStatus>();
        // The arrays are read with ReadArray to match the float arrays that were written, in the
        // same order: free practice, best free practice, then qualifying.
        obj.freePracticeLapTimes = reader.ReadArray<float>();
        obj.bestFreePracticeLapTimes = reader.ReadArray<float>();
        obj.qualifyingTimes = reader.ReadArray<float>();
        obj.startTireChoice = reader.Read<int>();
    }

}

public class ES2UserType_RiderHealthStatus : ES2Type
{
    public ES2UserType_RiderHealthStatus() : base(typeof(RiderHealthStatus))
    {
    }

    /// <summary>
    /// Uses the same four-bool layout as the contract status; Read must take Ok, Injured, Ill and
    /// Dead in this order.
    /// </summary>
    public override void Write(object obj, ES2Writer writer)
    {
        RiderHealthStatus data = (RiderHealthStatus)obj;
        writer.Write(data.Ok);
        writer.Write(data.Injured);
        writer.Write(data.Ill);
        writer.Write(data.Dead);
    }

    public override object Read(ES2Reader reader)
    {
        RiderHealthStatus obj = new RiderHealthStatus();
        Read(reader, obj);
        return obj;
    }

    /// <summary>
    /// Fills the passed object in place, reading the bools in the order they were written.
    /// </summary>
    public override void Read(ES2Reader reader, object c)
    {
        RiderHealthStatus obj = (RiderHealthStatus)c;
        obj.Ok = reader.Read<bool>();
        obj.Injured = reader.Read<bool>();
        obj.Ill = reader.Read<bool>();
        obj.Dead = reader.Read<bool>();
    }

}
