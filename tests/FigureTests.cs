using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FigureTests : Play
{
	// A new mix of birds makes a figure 0.25 s later: bonus, "First …", picture, checklist,
	// count; a repeat gives half points; most birds and most figures are saved at game over.
	[Fact]
	public void MixOfBirdsMakesFiguresAndRecords()
	{
		Load();
		StartRound();
		PtakiLogic p = Ptaki;
		Transform at = p.birds[0].transform.parent;
		for (int t = 1; t < 4; t++)
			p.AddPtak(t, at);
		Player.Run(1);
		Assert.Equal("+500", Shown("figurePoints"));
		Assert.Equal("First Straight", Shown("figureInfo"));
		Assert.Equal(" A b cd", Shown("figureExample"));
		Assert.Equal("U U U U U C U U U", Shown("figuresChecker"));
		Assert.Equal("1", Shown("figures_icon_no"));
		p.AddPtak(0, at);
		Player.Run(1);
		Assert.Equal("First One Pair", Shown("figureInfo"));
		p.KillPtak(p.birds[4]);
		Player.Run(1);
		Assert.Equal("+250", Shown("figurePoints"));
		Assert.Equal("Straight", Shown("figureInfo"));
		Assert.Equal("3", Shown("figures_icon_no"));
		foreach (PtakLogic b in p.birds.ToList())
			p.KillPtak(b);
		Assert.Equal(5, PlayerPrefs.GetInt("najPta", 0));
		Assert.Equal(3, PlayerPrefs.GetInt("najFig", 0));
		Assert.True(PlayerPrefs.GetInt("najWyn", 0) >= 950);
	}

	// Gives the ring exactly birds of these types: new ones join beside the first bird, the old ones die.
	internal static void Hand(params int[] types)
	{
		List<PtakLogic> old = Ptaki.birds.ToList();
		foreach (int t in types)
			Ptaki.AddPtak(t, old[0].transform.parent);
		foreach (PtakLogic b in old)
			Ptaki.KillPtak(b);
		Player.Run(0.3f);
	}

	static List<PtakLogic> Birds(params int[] types)
	{
		return types.Select(t => {
			PtakLogic b = new GameObject("b").AddComponent<PtakLogic>();
			b.ptakType = t;
			b.working = true;
			b.birdAge = Time.time - 1;
			return b;
		}).ToList();
	}

	// Figures: the first matching hand from the top wins, with its picture; each figure is first only
	// once; the checklist marks the ones seen; birds not working or younger than 0.25 s are not counted.
	[Fact]
	public void EachMixGivesItsFigureFirstOnlyOnce()
	{
		Load();
		var f = new Figures();
		var hands = new (int[] types, string name, string picture)[] {
			(new[] { 0, 0, 0, 0, 0, 0 }, "Royal Flush", " A A A A A A "),
			(new[] { 0, 1, 2, 2, 3, 3 }, "Straight Flush", "CCdd a b "),
			(new[] { 2, 2, 2, 2, 3 }, "Four Of A Kind", "CCCCd"),
			(new[] { 0, 0, 0, 1, 1 }, "Full House", " A A A b b "),
			(new[] { 3, 3, 3, 3 }, "Flush", "DDDD"),
			(new[] { 0, 1, 2, 3 }, "Straight", " A b cd"),
			(new[] { 1, 1, 1, 0, 3 }, "Three Of A Kind", " B B B a d"),
			(new[] { 0, 0, 1, 1, 2 }, "Two Pair", " A A b b c"),
			(new[] { 0, 0, 1, 2, 3 }, "One Pair", " A A b cd"),
			(new[] { 0, 1, 2 }, null, null),
			(new[] { 0, 0, 1, 1 }, null, null),
			(new[] { 0, 0, 1, 1, 2, 2 }, null, null),
		};
		foreach (var h in hands)
		{
			Figures.Figure got = f.CheckTheFigure(Birds(h.types));
			Assert.Equal(h.name, got == null ? null : got.name());
			if (got == null)
				continue;
			Assert.True(got.uniqueFigure);
			Assert.Equal(h.picture, f.visualize());
			if (h.name == "Royal Flush")
				Assert.Equal("C U U U U U U U U", f.checkFullfillness());
		}
		Assert.Equal("C C C C C C C C C", f.checkFullfillness());
		Assert.False(f.CheckTheFigure(Birds(0, 1, 2, 3)).uniqueFigure);
		Assert.Equal(10, f.combinationCount);

		List<PtakLogic> birds = Birds(0, 1, 2, 3);
		birds[3].birdAge = Time.time;
		Assert.Null(f.CheckTheFigure(birds));
		birds[3].birdAge = 0;
		birds[2].working = false;
		Assert.Null(f.CheckTheFigure(birds));
	}
}
