/*
 * Tests the part flows of the parts managers in a new game: ordering, reveal, storage, fitting,
 * downgrade, scrapping and erasing from the save file. Helpers reach into the scene. Team finds
 * the player team data component, Fill reads a UI image's fill amount, and Part maps a one-based
 * id to an entry of the "Parts" data list. As the tests use that list, each part type has three
 * ids: 1–3 corner entry, 4–6 corner exit and 7–9 top speed, each ordered bronze, silver, gold.
 * Most tests select a bike and a part type first, because the later manager calls act on that
 * current selection.
 */
using System.IO;
using System.Linq;
using GalmeliaHost;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;
using Xunit;
using PartData = Data.PartData;
using Rarity = TaldeNix.GALMELIA.Behaviours.Managers.OrderPartsManager.PartRarity;

namespace Galmelia.Tests
{
    public class PartsTests
    {
        /// <summary>
        /// This prefixes the host click on the money slider, and the appended number is the slider
        /// value.
        /// </summary>
        const string Slider = "click OrderPartsMenuManager._moneyInvested._sliderMoneyInvested ";
        /// <summary>
        /// Team is looked up on each use because every test starts a new game with a newly built
        /// scene.
        /// </summary>
        static PlayerTeamData Team => SceneBuilder.Find<PlayerTeamData>();
        static float Fill(string bar) => GameObject.Find(bar).GetComponent<UnityEngine.UI.Image>().fillAmount;
        /// <summary>
        /// Ids are one-based, so Part(1) is entry 0 of the list.
        /// </summary>
        static PartData Part(int id) => ((GameObject)SceneBuilder.DataList("Parts")[id - 1]).GetComponent<PartData>();

        [Fact]
        public void ChoosingTypeAndBikeShowsTheTypesLabel()
        {
            Play.Start();
            string shown = Play.Run("call OrderPartsManager.selectTopSpeedPartType", "call OrderPartsManager.selectBike2",
                "call OrderPartsMenuManager.UpdatePartTypeText", "texts _partTypeText");
            Assert.Contains("_partTypeText = Top Speed", shown);
            // selectBike2 also stores the bike as the manager's current selection.
            Assert.Equal(OrderPartsManager.BikeNumber.Bike2, OrderPartsManager.INSTANCE.CurrentBikeSelected);
            Assert.Contains("= Corner Exit", Play.Run("call OrderPartsManager.selectCornerExitPartType", "call OrderPartsMenuManager.UpdatePartTypeText", "texts _partTypeText"));
        }

        [Fact]
        public void MoneySliderSetsMoneyAndBonusChanceInSteps()
        {
            Play.Start();
            Assert.Contains("_moneyInvestedText = 50000 $", Play.Run("texts _moneyInvested"));
            // Traced from the expected texts: the default reads 50000 $, slider value 3 gives
            // 200000 $ with a 10 % rarity bonus, and value 9 gives 30 %. MoneyInvestedForPart
            // holds the same amount as the text, and resetSlider returns to 50000 $.
            string shown = Play.Run(Slider + "3", "texts _moneyInvested");
            Assert.Contains("_moneyInvestedText = 200000 $", shown);
            Assert.Contains("_partRarityBonusText = 10 %", shown);
            Assert.Equal(200000, OrderPartsMenuManager.INSTANCE.MoneyInvestedForPart);
            Assert.Contains("_partRarityBonusText = 30 %", Play.Run(Slider + "9", "texts _partRarityBonusText"));
            Assert.Contains("_moneyInvestedText = 50000 $", Play.Run("call OrderPartsMenuManager.resetSlider", "texts _moneyInvestedText"));
        }

        [Fact]
        public void OrderingAPartSetsOnlyThatBikesPartOfThatType()
        {
            Play.Start();
            // Reflection collects every PartData field of both team objects and requires each one
            // to be null in a new game.
            Assert.All(new object[] { Team.PlayerTeamTeam1, Team.PlayerTeamTeam2 }.SelectMany(t => t.GetType().GetFields() // a new game's 18 part slots are empty
                .Where(f => f.FieldType == typeof(PartData)), (t, f) => f.GetValue(t)), Assert.Null);
            // Unrelated slots are captured before the order, so the test can show that only bike
            // 2's corner-exit slot changed.
            PartData bike1Before = Team.PlayerTeamTeam1.Bike1AvailableCEXPart, cenBefore = Team.PlayerTeamTeam2.Bike2AvailableCENPart;
            // The calls run in menu order: select the bike and type, roll a part, charge its cost,
            // then mark it ordered and start its cooldown.
            Play.Run("call OrderPartsManager.selectBike2", "call OrderPartsManager.selectCornerExitPartType", "call OrderPartsMenuManager.CreatePart",
                "call OrderPartsMenuManager.setTeamDataPartsOrderedCost", "call OrderPartsManager.setPartStatusToPartOrderedAndSetCurrentMonthCooldown");
            PartData part = Team.PlayerTeamTeam2.Bike2AvailableCEXPart;
            // CreatePart rolls a random rarity, so any of the three corner-exit parts (ids 4–6) is
            // accepted.
            Assert.Contains(part, new[] { Part(4), Part(5), Part(6) });
            Assert.Same(bike1Before, Team.PlayerTeamTeam1.Bike1AvailableCEXPart);
            Assert.Same(cenBefore, Team.PlayerTeamTeam2.Bike2AvailableCENPart);
            Assert.Equal(OrderPartState.PartOrdered, Team.PlayerTeamTeam2.Bike2CEXPartStatus);
            // The last three events sent to the order FSM must be, in order, the cost deduction,
            // the ordered UI and the month cooldown for bike 2's corner exit.
            Assert.Equal(new[] { "orderPartManagementFSM: SubstractPartCosts", "orderPartManagementFSM: SetBike2CEXPartOrderedUI",
                "orderPartManagementFSM: SetBike2CEXMonthCooldown" }, PlayMakerFSM.SentEvents.TakeLast(3));
        }

        [Fact]
        public void RevealShowsTheOrderedPartsQualityAndBonus()
        {
            Play.Start();
            string shown = Play.Run("call OrderPartsManager.selectBike1", "call OrderPartsManager.selectTopSpeedPartType",
                "call OrderPartsMenuManager.CreatePart", "call OrderPartsRevealManager.RevealPartFeatures", "texts _partUncoveredView");
            // The rarity depends on the roll, so the expected texts are built from the part
            // actually created. The statistic shown is 1 plus the rarity index.
            Rarity rarity = Team.PlayerTeamTeam1.Bike1AvailableTSPPart.PartRarity;
            Assert.Contains("_partQuality = Part Quality : " + rarity, shown);
            Assert.Contains("_partStatictics =  + " + (1 + (int)rarity), shown);
            // Putting the gold top-speed part in place directly fixes the output: gold is index 2,
            // so the bonus reads + 3.
            Team.PlayerTeamTeam1.Bike1AvailableTSPPart = Part(9);
            shown = Play.Run("call OrderPartsRevealManager.RevealPartFeatures", "texts _partUncoveredView");
            Assert.Contains("Part Quality : Gold", shown);
            Assert.Contains("_partStatictics =  + 3", shown);
        }

        [Fact]
        public void WaitingAndWearViewsShowRoundsAndFill()
        {
            Play.Start();
            OrderPartsManager parts = OrderPartsManager.INSTANCE;
            // By default a part takes 4 months to arrive and lasts 3 rounds of use. The fill
            // amounts below are measured against these.
            Assert.Equal(4, parts.expectationPartMonth);
            Assert.Equal(3, parts.obsolescenceUseTime);
            Team.PlayerTeamTeam1.Bike1CENCurrentMonthCooldown = 3;
            Team.PlayerTeamTeam1.Bike1TSPCurrentMonthObsolescence = 2;
            Team.PlayerTeamTeam2.Bike2CEXCurrentMonthCooldown = 1;
            // All team 1 views are refreshed, but for team 2 only bike 2's corner-exit
            // availability view.
            string shown = Play.Run("call OrderPartsManager.UpdateAllTeam1AvailabilityAndObsolescenceViews",
                "call OrderPartsManager.UpdateBike2CEXAvailabilityViews", "texts Round");
            Assert.Contains("_Bike1CENAvailableValueText = Arrive in 3 Round(s)", shown);
            Assert.Contains("_Bike1TSPObsolescenceText = Obsolete in 2 Round(s)", shown);
            Assert.Contains("_Bike2CEXAvailableValueText = Arrive in 1 Round(s)", shown);
            // Traced: a cooldown of 3 out of 4 fills (4 − 3) / 4 = 0.25, and a cooldown of 1 fills
            // 0.75. Obsolescence of 2 out of 3 fills 2/3. Waiting bars therefore grow as the
            // remaining count falls, while wear bars show remaining over total.
            Assert.Equal(0.25f, Fill("Bike1CENMonthCooldown"), 3);
            Assert.Equal(2f / 3f, Fill("Bike1TSPObsolescence"), 3);
            Assert.Equal(0.75f, Fill("Bike2CEXMonthCooldown"), 3);
            Play.Run("call OrderPartsManager.resetBike1CENExpectationFillAmount");
            Assert.Equal(0f, Fill("Bike1CENMonthCooldown"));
        }

        [Fact]
        public void StoredPartIsFittedWithItsRaritysBonus()
        {
            Play.Start();
            // The characteristics are captured before fitting, and TopSpeed is read through this
            // same object after EquipPart.
            BikeCharacteristics bike = Team.PlayerTeamTeam1.Bike1.Characteristics;
            Team.PlayerTeamTeam1.Bike1AvailableTSPPart = Part(9);
            // StoreAvailablePart moves the available part to the stored slot and empties the
            // available one. EquipPart then moves it from stored to equipped and sets the status
            // back to OrderPart.
            Play.Run("call OrderPartsManager.selectBike1", "call OrderPartsManager.selectTopSpeedPartType", "call OrderPartsManager.StoreAvailablePart");
            Assert.Same(Part(9), Team.PlayerTeamTeam1.Bike1StoredTSPPart);
            Assert.Null(Team.PlayerTeamTeam1.Bike1AvailableTSPPart);
            Assert.Equal(OrderPartState.Stored, Team.PlayerTeamTeam1.Bike1TSPPartStatus);
            Play.Run("call OrderPartsManager.EquipPart");
            Assert.Same(Part(9), Team.PlayerTeamTeam1.Bike1EquipedTSPPart);
            Assert.Null(Team.PlayerTeamTeam1.Bike1StoredTSPPart);
            Assert.Equal(OrderPartState.OrderPart, Team.PlayerTeamTeam1.Bike1TSPPartStatus);
            // Gold adds 0.01 × (1 + 2) = 0.03 to the base top speed.
            Assert.Equal(bike.BaseTopSpeed + 0.03f, bike.TopSpeed, 5);
        }

        [Fact]
        public void EachDowngradeTurnsGoldIntoSilverIntoBronzeOfTheSameType()
        {
            Play.Start();
            // These are parallel arrays: the characteristic field names and the three-letter codes
            // used in slot and method names, matched by index.
            string[] types = { "CornerEntry", "CornerExit", "TopSpeed" }, codes = { "CEN", "CEX", "TSP" };
            for (int bike = 1; bike <= 2; bike++)
                for (int t = 0; t < 3; t++)
                {
                    object team = bike == 1 ? (object)Team.PlayerTeamTeam1 : Team.PlayerTeamTeam2;
                    // Names are built from the bike number and the code. For example, bike 2 with
                    // "CEX" gives the slot "Bike2EquipedCEXPart" and the call
                    // "Bike2CEXPartRarityDowngrade".
                    var slot = team.GetType().GetField("Bike" + bike + "Equiped" + codes[t] + "Part");
                    var chars = ((BikeData)team.GetType().GetField("Bike" + bike).GetValue(team)).Characteristics;
                    var value = typeof(BikeCharacteristics).GetField(types[t]);
                    float baseValue = (float)typeof(BikeCharacteristics).GetField("Base" + types[t]).GetValue(chars);
                    // For type index t, the gold part is 3t + 3, silver is 3t + 2 and bronze is 3t
                    // + 1. For example, top speed (t = 2) uses 9, 8 and 7.
                    slot.SetValue(team, Part(3 * t + 3));
                    string downgrade = "call OrderPartsManager.Bike" + bike + codes[t] + "PartRarityDowngrade";
                    Play.Run(downgrade);
                    Assert.Same(Part(3 * t + 2), slot.GetValue(team));
                    Assert.Equal(baseValue + 0.02f, (float)value.GetValue(chars), 5);
                    // Two more downgrades from silver still end on bronze, so bronze is the lowest
                    // rarity. The bonus falls to 0.01.
                    Play.Run(downgrade, downgrade);
                    Assert.Same(Part(3 * t + 1), slot.GetValue(team));
                    Assert.Equal(baseValue + 0.01f, (float)value.GetValue(chars), 5);
                }
        }

        [Fact]
        public void ScrappingAStoredOrAFittedPart()
        {
            Play.Start();
            BikeCharacteristics bike = Team.PlayerTeamTeam2.Bike2.Characteristics;
            // The stored slot and status are set by hand. CurrentPartSelectedIsStored then decides
            // which slot DestroyPart empties, and the status returns to OrderPart.
            Team.PlayerTeamTeam2.Bike2StoredCENPart = Part(2);
            Team.PlayerTeamTeam2.Bike2CENPartStatus = OrderPartState.Stored;
            Play.Run("call OrderPartsManager.selectBike2", "call OrderPartsManager.selectCornerEntryPartType",
                "call ReplacePartsManager.set_CurrentPartSelectedIsStored true", "call ReplacePartsManager.DestroyPart");
            Assert.Null(Team.PlayerTeamTeam2.Bike2StoredCENPart);
            Assert.Equal(OrderPartState.OrderPart, Team.PlayerTeamTeam2.Bike2CENPartStatus);
            Assert.Equal("orderPartManagementFSM: SetBike2CENOrderPartUI", PlayMakerFSM.SentEvents.Last());
            Team.PlayerTeamTeam2.Bike2EquipedCENPart = Part(3);
            // The gold part's +0.03 is applied by hand. Scrapping the fitted part must return the
            // characteristic to its base.
            bike.CornerEntry = bike.BaseCornerEntry + 0.03f;
            Play.Run("call ReplacePartsManager.set_CurrentPartSelectedIsStored false", "call ReplacePartsManager.DestroyPart");
            Assert.Null(Team.PlayerTeamTeam2.Bike2EquipedCENPart);
            Assert.Equal(bike.BaseCornerEntry, bike.CornerEntry);
        }

        [Fact]
        public void EraseDeletesOnlyTheFlaggedTagsOfAnExistingSaveFile()
        {
            Play.Start();
            // Play.Start gives each game its own data folder, so the file does not exist yet, and
            // erasing must not create it.
            string file = Path.Combine(Application.persistentDataPath, "defaultFile.txt");
            Play.Run("call SavePartManager.EraseInSaveFile");
            Assert.False(File.Exists(file));
            // Three tags are saved, but only bike 1's stored corner-entry part is destroyed, so
            // only that tag is removed by the erase.
            foreach (string tag in new[] { "Bike1StoredCENPart", "Bike1EquipedCENPart", "Bike2AvailableTSPPart" })
                ES2.Save(Part(1), "defaultFile.txt?tag=PlayerTeam" + tag + "Script");
            Team.PlayerTeamTeam1.Bike1StoredCENPart = Part(1);
            Play.Run("call OrderPartsManager.selectBike1", "call OrderPartsManager.selectCornerEntryPartType",
                "call ReplacePartsManager.set_CurrentPartSelectedIsStored true", "call ReplacePartsManager.DestroyPart", "call SavePartManager.EraseInSaveFile");
            Assert.False(ES2.Exists("defaultFile.txt?tag=PlayerTeamBike1StoredCENPartScript"));
            Assert.True(ES2.Exists("defaultFile.txt?tag=PlayerTeamBike1EquipedCENPartScript"));
            Assert.True(ES2.Exists("defaultFile.txt?tag=PlayerTeamBike2AvailableTSPPartScript"));
            // The tag is saved again after the erase, and a second erase keeps it. This shows that
            // one erase uses up the flag set by DestroyPart.
            ES2.Save(Part(1), "defaultFile.txt?tag=PlayerTeamBike1StoredCENPartScript");
            Play.Run("call SavePartManager.EraseInSaveFile");
            Assert.True(ES2.Exists("defaultFile.txt?tag=PlayerTeamBike1StoredCENPartScript"));
        }

        [Fact]
        public void MoneyInvestedRaisesTheChanceOfBetterParts()
        {
            // Seed 7 fixes the random rolls, so the count thresholds below hold for this sequence.
            Play.Start(7);
            // low uses the default slider of 50000 $. high is measured after the slider moves to 9
            // (30 % bonus), and it continues the same random sequence.
            int[] low = Rolls(), high = Rolls(Slider + "9");
            Assert.True(low[0] > low[1] && low[1] > low[2] && low[2] > 0, string.Join(",", low));
            // With more money, the lowest rarity must lose more than 140 of its 3000 rolls, while
            // the middle rarity gains over 100 and the top over 45.
            Assert.True(high[2] > low[2] + 45 && high[1] > low[1] + 100 && high[0] < low[0] - 140, string.Join(",", low.Concat(high)));
        }

        /// <summary>
        /// Creates 3000 parts with the default bike 1 corner-entry selection and counts them by
        /// rarity index, with 0 for bronze through 2 for gold.
        /// </summary>
        static int[] Rolls(string slider = null)
        {
            if (slider != null) Play.Run(slider);
            var counts = new int[3];
            for (int i = 0; i < 3000; i++)
            {
                Play.Run("call OrderPartsMenuManager.CreatePart");
                // Each CreatePart overwrites the same available slot, so the rarity is read
                // straight after each roll.
                counts[(int)Team.PlayerTeamTeam1.Bike1AvailableCENPart.PartRarity]++;
            }
            return counts;
        }
    }
}
