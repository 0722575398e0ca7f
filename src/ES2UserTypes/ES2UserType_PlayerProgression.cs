/*
 * Saves and loads PlayerProgression, which here carries one flag, SecondTeamUnlocked, written and
 * read as a single bool.
 */
using TaldeNix.GALMELIA.Data;

public class ES2UserType_PlayerProgression : ES2Type
{
    public ES2UserType_PlayerProgression() : base(typeof(PlayerProgression))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        PlayerProgression progression = (PlayerProgression)obj;
        writer.Write<bool>(progression.SecondTeamUnlocked);
    }

    public override object Read(ES2Reader reader)
    {
        // A fresh instance is created with new and filled by the overload below. Adding a
        // progression field means extending Write and this Read in the same order.
        PlayerProgression progression = new PlayerProgression();
        Read(reader, progression);
        return progression;
    }

    public override void Read(ES2Reader reader, object target)
    {
        PlayerProgression progression = (PlayerProgression)target;
        progression.SecondTeamUnlocked = reader.Read<bool>();
    }
}
