/*
 * Stores PlayerTeamEconomics as nine ints, balances and monthly totals, and restores them by
 * position into a new or supplied instance.
 */
using TaldeNix.GALMELIA.Data;

public class ES2UserType_PlayerTeamEconomics : ES2Type
{
    public ES2UserType_PlayerTeamEconomics() : base(typeof(PlayerTeamEconomics))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        PlayerTeamEconomics economics = (PlayerTeamEconomics)obj;
        // Balances and totals are plain ints, so amounts are whole units and are limited to the
        // int range of about plus or minus 2.1 billion on both save and load.
        writer.Write<int>(economics.CurrentBalanceInt);
        writer.Write<int>(economics.MonthlyResultInt);
        writer.Write<int>(economics.PremiumBalanceInt);
        writer.Write<int>(economics.MonthlyIncome);
        writer.Write<int>(economics.MonthlyExpense);
        writer.Write<int>(economics.SponsorsTotalMonthlyIncome);
        writer.Write<int>(economics.PrizesTotalMonthlyIncome);
        writer.Write<int>(economics.WagesTotalMonthlyExpense);
        writer.Write<int>(economics.BikesMaintenanceTotalMonthlyExpense);
    }

    public override object Read(ES2Reader reader)
    {
        PlayerTeamEconomics economics = new PlayerTeamEconomics();
        Read(reader, economics);
        return economics;
    }

    public override void Read(ES2Reader reader, object target)
    {
        PlayerTeamEconomics economics = (PlayerTeamEconomics)target;
        // The read order must repeat the write order exactly: current balance, monthly result,
        // premium balance, income, expense, then the sponsor, prize, wage and bike-maintenance
        // totals.
        economics.CurrentBalanceInt = reader.Read<int>();
        economics.MonthlyResultInt = reader.Read<int>();
        economics.PremiumBalanceInt = reader.Read<int>();
        economics.MonthlyIncome = reader.Read<int>();
        economics.MonthlyExpense = reader.Read<int>();
        economics.SponsorsTotalMonthlyIncome = reader.Read<int>();
        economics.PrizesTotalMonthlyIncome = reader.Read<int>();
        economics.WagesTotalMonthlyExpense = reader.Read<int>();
        economics.BikesMaintenanceTotalMonthlyExpense = reader.Read<int>();
    }
}
