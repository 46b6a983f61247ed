/*
 * Checks the pure helpers: the game calendar, UIID reset, the string formatters for horses, weight
 * and money, helmet colour, age conversions and Base64.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class UtilityTests : GameTest
{
	[Fact]
	public void calenderDatesRunFourWeeksAMonthAndFortyEightAYear()
	{
		DataManager.Calender c = new DataManager.Calender();
		// Dates count from zero, 48 a year and 4 a month: 53 gives year 53/48+1 = 2, and the
		// remaining 5 gives month 5/4+1 = 2 and week 5%4+1 = 2; 47 gives year 1, month 12, week 4.
		c.setDate(53);
		Assert.Equal(new[] { 2, 2, 2, 53 }, new[] { c.year, c.month, c.week, c.date });
		c.setDate(47);
		Assert.Equal(new[] { 1, 12, 4 }, new[] { c.year, c.month, c.week });
	}

	[Fact]
	public void deleteUIIDClearsTheIdAndItsBackupSoTheNextIdIsNew()
	{
		string first = PluginManager.Instance.getUIID();
		PluginManager.Instance.deleteUIID();
		// Deleting the UIID also removes Backup.txt, so the next getUIID makes a new one.
		Assert.False(File.Exists(Path.Combine(dataPath, "Backup.txt")));
		Assert.NotEqual(first, PluginManager.Instance.getUIID());
	}

	[Fact]
	public void horseStringsFollowTheirTables()
	{
		Assert.Equal(Localiz.str[0], UtilityProject.getGenderString(0));
		Assert.Equal(Localiz.str[777], UtilityProject.getGenderString(2));
		// Gender 5 gives the same string as gender 1.
		Assert.Equal(Localiz.str[1], UtilityProject.getGenderString(5));

		Assert.Equal(Localiz.str[671], UtilityProject.getRaceTitleString(0, 0, 0));
		// With 0 as the second argument, 9,000,000 gives 672; with 1, 5,000,000 gives 673,
		// 16,000,000 still gives 675, and one more gives "OP".
		Assert.Equal(Localiz.str[672], UtilityProject.getRaceTitleString(3, 0, 9000000));
		Assert.Equal(Localiz.str[673], UtilityProject.getRaceTitleString(3, 1, 5000000));
		Assert.Equal(Localiz.str[675], UtilityProject.getRaceTitleString(3, 1, 16000000));
		Assert.Equal("OP", UtilityProject.getRaceTitleString(3, 1, 16000001));

		Assert.Equal(Localiz.str[703], UtilityProject.getHorseHairColor(1));
		// An unknown hair colour gives an empty string.
		Assert.Equal(string.Empty, UtilityProject.getHorseHairColor(9));
	}

	[Fact]
	public void weightAndMoneyStrings()
	{
		// A previous weight of 0 adds a suffix; a gain shows plain, a loss is coloured blue then
		// white, and the explicit helper colours a gain red and ends with the given colour.
		Assert.Equal("480kg" + Localiz.str[685], UtilityProject.getWeightString(480, 0));
		Assert.Equal("482kg(+2)", UtilityProject.getWeightString(482, 480));
		Assert.Equal("476kg([1E90FF]-4[FFFFFF])", UtilityProject.getWeightString(476, 480));
		Assert.Equal("([FF0000]+5[000000])", UtilityProject.getWeightPulsMinusString(485, 480, "000000"));

		// Zero prints plain; passing true appends a localized suffix.
		Assert.Equal("0", UtilityProject.getShellString(0));
		Assert.Equal("1B 230M ", UtilityProject.getShellString(123045));
		Assert.Equal("23M 450K " + Localiz.str[689], UtilityProject.getShellString(2345, true));
	}

	[Fact]
	public void helmetColourDependsOnFieldSize()
	{
		Assert.Equal("pink", UtilityFunction.getHelmetColor(8, 8));
		Assert.Equal("orange", UtilityFunction.getHelmetColor(8, 10));
		Assert.Equal("yellow", UtilityFunction.getHelmetColor(6, 12));
		// A number larger than the field, or a field larger than 12, gives "error".
		Assert.Equal("error", UtilityFunction.getHelmetColor(9, 8));
		Assert.Equal("error", UtilityFunction.getHelmetColor(1, 13));
	}

	[Fact]
	public void agesDatesAndMonths()
	{
		// For type 0 the baby model is used below 40 and the adult model from 40; type 1 is always
		// adult here.
		Assert.Equal("horseBabyHi", UtilityProject.getHorseModelName(0, 39));
		Assert.Equal("horseAdultHi", UtilityProject.getHorseModelName(0, 40));
		Assert.Equal("horseAdultHi", UtilityProject.getHorseModelName(1, 0));
		// The two conversions are inverses: age 12 is date 20.
		Assert.Equal(20, UtilityFunction.getAgeToDate(12));
		Assert.Equal(12, UtilityFunction.getDateToAge(20));
		Assert.Equal("March", UtilityProject.getMonthFullString(3));
		Assert.Equal("Dec", UtilityProject.getMonthShortString(12));
		Assert.Equal(string.Empty, UtilityProject.getMonthShortString(13));
		// The ordinal suffix follows a space.
		Assert.Equal("2 nd", UtilityProject.getPopularString(2));
		Assert.Equal("7 th", UtilityProject.getPopularString(7));
	}

	[Fact]
	public void base64RoundTripsUtf8()
	{
		// Non-ASCII text must come back unchanged from a round trip.
		string encoded = UtilityFunction.StringConvertBase64Encode("Üma 馬");
		Assert.Equal("w5xtYSDppqw=", encoded);
		Assert.Equal("Üma 馬", UtilityFunction.StringConvertBase64Decode(encoded));
	}
}
