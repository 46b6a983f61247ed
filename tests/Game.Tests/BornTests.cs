using System.Collections;
using UnityEngine;
using Xunit;

public class BornTests : GameTest
{
	[Fact]
	public void createHorseFillsTheStatusFromTheServerRecordAndDressesTheFoal()
	{
		Hashtable record = new Hashtable();
		record["horse_id"] = "42";
		record["sex"] = "1";
		record["hair_color"] = "3";
		record["rank_capacity"] = "31";
		record["head_whitespot"] = "1";
		record["leg_whitespot_br"] = "";
		record["total_max_percent"] = "450";
		GameObject world = new GameObject("born");

		HorseBase horse = HorseBase.createHorse(record, world.transform, "HorseBaby", "horseBabyHi");
		Player.runFrames(2);

		Assert.IsType<HorseBaby>(horse);
		Assert.Equal(new[] { 42, 1, 3, 31, 1, 0, 0 }, new[] { horse.Status.Id, horse.Status.Sex, horse.Status.hairColor,
			horse.Status.rankCapacity, horse.Status.headWhitespot, horse.Status.legWhitespotBR, horse.Status.Age });
		Assert.Equal(455f, horse.Status.getTotalMaxPercent(5));
		Assert.Same(world.transform, horse.transform.parent);
		Assert.True(horse.Anime.isAnimation());
		Material[] coat = horse.transform.FindChild("Reference").renderer.materials;
		Assert.Equal("horsebaby_body_04", coat[0].mainTexture.name);
		Assert.Equal("horsebaby_hair_04", coat[1].mainTexture.name);
		Assert.Equal("horsebaby_head_01", coat[0].GetTexture("_MarkHead").name);
		Assert.Null(coat[0].GetTexture("_MarkFL"));
		Assert.Empty(Player.errors);
	}
}
