/*
 * Holds fixed string tables: car skin names, store package ids split into consumable and
 * non-consumable lists, and the mascot's end-of-game lines, one of which is picked at random.
 */
using UnityEngine;

public static class StringHelper
{
    public static string[] CAR_SKIN_NAME = { "skin1", "skin2", "skin3", "skin4", "skin5" };

    public static string[] listPackageIdConsumable =
    {
        "gempack01",
        "gempack02",
        "gempack03",
        "gempack04",
        "gempack05",
        "gempack06",
        "gearpack01",
        "gempack07",
        "gearpack02",
        "gearpack03",
        "gearpack04"
    };

    public static string[] listPackageIdNonConsumable =
    {
        "unlimited_fuel01",
        "unlimited_fuel02",
        "unlimited_fuel03",
        "unlimited_fuel04",
        "piggyupgrade01",
        "piggyupgrade02",
        "xmas2018",
        "car8",
        "car8_bonus",
        "crewpack1",
        "gunpack01",
        "gunpack02",
        "gunpack03",
        "x2_coin"
    };

    private static string[] MASCOT_TALK_END_GAME =
    {
        "Nice run! One more?",
        "So close! You will get them next time.",
        "Upgrade your car and hit the road again!",
        "The rivals are waiting. Let's go again!"
    };

    public static string GetRandomMascotTalkEndGame
    {
        get
        {
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to Length-1 and any of the four lines can come up.
            return MASCOT_TALK_END_GAME[Random.Range(0, MASCOT_TALK_END_GAME.Length)];
        }
    }
}
