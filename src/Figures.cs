/*
 * Sorts a set of birds into a poker-style hand. calculate counts the birds of each type into a
 * four-slot array and stores a total. CheckTheFigure then tries each Figure in the possibilites
 * array in order and returns the first one whose matches() holds. It also records, in two
 * Hashtables, whether that hand name and that exact per-type count were seen before. Each Figure
 * reads the owner's counts through its p reference, so all of them see the result of the last
 * calculate. visualize sorts that same array in place, so encode and the index-based checks expect
 * to run before it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
public class Figures
{		
	/// <summary>
	/// One slot per bird type. count is how many counted birds had that type, and priority is the
	/// type index, kept so the slot can still be identified after visualize reorders the array.
	/// </summary>
	private struct birdEntry
	{
		public int count;
		public int priority;
	}
	
	/// <summary>
	/// Maps a hand name to a boxed int: how many times CheckTheFigure returned that hand.
	/// </summary>
	public Hashtable uniqueIndex;
	/// <summary>
	/// Keyed by the encode() string and counted the same way as uniqueIndex.
	/// </summary>
	public Hashtable combinationIndex;
	public int combinationCount;
	
	private birdEntry[] birdsCounts = new birdEntry[4];
		
	public Figures()
	{
		// This order is the matching order, because CheckTheFigure stops at the first match. Each
		// constructor index also becomes that figure's mask bit.
		possibilites = new Figure[] { 
			new RoyalFlush(this, 0),
			new StraightFlush(this, 1),
			new FourOfAKind(this, 2),
			new FullHouse(this, 3),
			new Flush(this, 4),
			new Straight(this, 5),
			new ThreeOfAKind(this, 6),
			new TwoPair(this, 7),
			new OnePair(this, 8)		
								   };
		uniqueIndex = new Hashtable();
		combinationIndex = new Hashtable();
	}
	
	/// <summary>
	/// Counts are labelled by array position, for example "A1,B1,C2,D2". Positions equal types only
	/// until visualize sorts the array.
	/// </summary>
	public string encode()
	{
		return "A" + birdsCounts[0].count + ",B" + birdsCounts[1].count + ",C" + birdsCounts[2].count + ",D" + birdsCounts[3].count;
	}
	
	private string visualizationCache = null;
	
	/// <summary>
	/// Returns the counts as letters and caches the string until the next calculate.
	/// </summary>
	public string visualize()
	{
		if(visualizationCache != null) return visualizationCache;
		
		// Largest count comes first, and equal counts fall back to type order.
		Array.Sort(birdsCounts, 
			delegate(birdEntry x, birdEntry y) 
			{
				if(x.count == y.count)
					return x.priority - y.priority;
				return y.count - x.count;
			});
		
		string ret = string.Empty ;
		// The first nonempty group is written in uppercase and every later group in lowercase.
		bool loweArphabet = false;
		bool spacer = false;
		for(int i = 0; i < birdsCounts.Length; i++){
			// Types 0 and 1 are written as separate spaced letters, with one space inserted before
			// them if the previous letter left none. Tracing counts A1,B1,C2,D2: the sort gives
			// C2,D2,A1,B1, which produces "CC", "dd", then " a " and "b ", so the result is "CCdd
			// a b ".
			if(birdsCounts[i].count > 0 && birdsCounts[i].priority <= 1 && !spacer){
				ret += ' ';
				spacer = true;
			}
			
			for (int j=0; j<birdsCounts[i].count;j++){
				if (loweArphabet)
					ret += Convert.ToChar(97+birdsCounts[i].priority);
				else
					ret += Convert.ToChar(65+birdsCounts[i].priority);
				
				if(birdsCounts[i].priority <= 1){
					ret += ' ';
					spacer = true;
				} else {
					spacer = false;
				}
				
			}
			
			if(birdsCounts[i].count > 0)
			loweArphabet = true;
			
		}
		return visualizationCache = ret;
	}
	
	/// <summary>
	/// Base class for one hand type. Each subclass defines matches() against the owner's counts,
	/// plus a fixed score, sample string and achievement ids.
	/// </summary>
	public abstract class Figure
	{
		public Figures p;
		
		/// <summary>
		/// A single bit, 1 shifted by the constructor index, so indices 0 to 8 give distinct bits.
		/// </summary>
		public int mask;	
		
		public abstract string iOSToken();
		public abstract string AndroidToken();
		public abstract bool matches();
		public abstract int points();
		public abstract string example();
		public abstract string name();
		/// <summary>
		/// CheckTheFigure sets these on the instance it returns. The instance is shared, so the
		/// next match overwrites them.
		/// </summary>
		public bool uniqueCombination = false;
		public bool uniqueFigure = false;
		
		public Figure(Figures f, int mask)
		{
			p = f;
			this.mask = 1 << mask;
		}
		
		public bool none(int point)
		{
			return !any(point);
		}
		
		/// <summary>
		/// These helpers scan the four type counts. any(0) is true when at least one type is
		/// missing.
		/// </summary>
		public bool any(int point)
		{			
			for(int i = 0; i < p.birdsCounts.Length ; i++)
				if(p.birdsCounts[i].count == point)
					return true;
			
			return false;
		}
		
		public int count(int point)
		{
			int count = 0;
			for(int i = 0; i < p.birdsCounts.Length ; i++)
				if(p.birdsCounts[i].count == point)
					count++;
			
			return count;
		}
		
		public bool all(int point)
		{
			for(int i = 0; i < p.birdsCounts.Length ; i++)
				if(p.birdsCounts[i].count != point)
					return false;
					
				return true;
		}
	}
	
	public class RoyalFlush : Figure
	{
		public RoyalFlush(Figures f, int i) : base (f, i)
		{}
		
		public override bool matches()
		{
			// Needs six birds in the list, with one type counted six times.
			if(any(6) && p.birdsCount == 6)
				return true;
			return false;
		}
		public override int points()
		{
			return 1000;
		}
		public override string example()
		{
			return "A A A A A A";
		}
		public override string name ()
		{
			return "Royal Flush";
		}
		public override string iOSToken ()
		{
			return "mrdodge.RoyalFlush";
		}
		public override string AndroidToken ()
		{
			return "ACHIEVEMENT_ID_ROYAL_FLUSH";
		}
	}
	
	public class StraightFlush : Figure
	{
		public StraightFlush(Figures f, int i) : base (f, i)
		{}
		public override bool matches()
		{
			// Checks array positions, not sorted counts, so it relies on the array still being in
			// type order right after calculate. It needs types 0 and 1 once each and types 2 and 3
			// twice each.
			if(
				p.birdsCounts[0].count == 1 &&
				p.birdsCounts[1].count == 1 &&
				p.birdsCounts[2].count == 2 &&
				p.birdsCounts[3].count == 2)
				return true;
			return false;
		}
		
		public override int points()
		{
			return 900;		
		}
		public override string example()
		{
			return "A B ccdd";
		}
		public override string name ()
		{
			return "Straight Flush";
		}
		public override string iOSToken ()
		{
			return "mrdodge.StraightFlush";
		}
		public override string AndroidToken ()
		{
			return "ACHIEVEMENT_ID_STRAIGHT_FLUSH";
		}
	}

	public class FourOfAKind : Figure
	{
		public FourOfAKind(Figures f, int i) : base (f, i)
		{}
		public override bool matches()
		{
			// birdsCount is the size of the whole list, while the counts include only birds that
			// passed calculate's filter.
			if(any(4) && p.birdsCount == 5)
				return true;
			return false;
		}
		
		public override int points()
		{
			return 800;		
		}
		public override string example()
		{
			return "A A A A b";
		}
		public override string name ()
		{
			return "Four Of A Kind";
		}
		public override string iOSToken ()
		{
			return "mrdodge.FourOfAKind";
		}
		public override string AndroidToken ()
		{
			return "ACHIEVEMENT_ID_FOUR_OF_A_KIND";
		}
	}
	
	public class FullHouse : Figure
	{
		public FullHouse(Figures f, int i) : base (f, i)
		{}
		public override bool matches()
		{
			// For example, counts 3,2,0,0 with five birds.
			if(any(3) && any(2) && p.birdsCount == 5)
				return true;
			return false;
		}
		
		public override int points()
		{
			return 700;		
		}
		public override string example()
		{
			return "A A A b b";
		}
		public override string name ()
		{
			return "Full House";
		}
		public override string iOSToken ()
		{
			return "mrdodge.FullHouse";
		}
		public override string AndroidToken ()
		{
			return "ACHIEVEMENT_ID_FULL_HOUSE";
		}
	}
	
	public class Flush : Figure
	{
		public Flush(Figures f, int i) : base (f, i)
		{}
		public override bool matches()
		{
			// Four birds of one type and nothing else in the list.
			if(any(4) && p.birdsCount == 4)
				return true;
			return false;
		}
		
		public override int points()
		{
			return 600;		
		}
		public override string example()
		{
			return "cccc";
		}
		public override string name ()
		{
			return "Flush";
		}
		public override string iOSToken ()
		{
			return "mrdodge.Flush";
		}
		public override string AndroidToken ()
		{
			return "ACHIEVEMENT_ID_FLUSH";
		}
	}
	
	public class Straight : Figure
	{
		public Straight(Figures f, int i) : base (f, i)
		{}
		public override bool matches()
		{
			// all(1) means each of the four types was counted exactly once.
			if(all(1) && p.birdsCount == 4)
				return true;
			return false;
		}
		
		public override int points()
		{
			return 500;
		}
		public override string example()
		{
			return "A B cd";
		}
		public override string name ()
		{
			return "Straight";
		}
		public override string iOSToken ()
		{
			return "mrdodge.Straight";
		}
		public override string AndroidToken ()
		{
			return "ACHIEVEMENT_ID_STRAIGHT";
		}
	}
	
	public class ThreeOfAKind : Figure
	{
		public ThreeOfAKind(Figures f, int i) : base (f, i)
		{}
		public override bool matches()
		{
			// none(2) keeps full houses out without relying on list order.
			if(any(3) && none(2) && p.birdsCount == 5)
				return true;
			return false;
		}
		
		public override int points()
		{
			return 400;		
		}
		public override string example()
		{
			return "A A A b c";
		}
		public override string name ()
		{
			return "Three Of A Kind";
		}
		public override string iOSToken ()
		{
			return "mrdodge.ThreeOfAKind";
		}
		public override string AndroidToken ()
		{
			return "ACHIEVEMENT_ID_THREE_OF_A_KIND";
		}
	}
	
	public class TwoPair : Figure
	{
		public TwoPair(Figures f, int i) : base (f, i)
		{}
		public override bool matches()
		{
			// For example, counts 2,2,1,0 with five birds.
			if(count(2) == 2 && p.birdsCount == 5)
				return true;
			return false;
		}
		
		public override int points()
		{
			return 300;
		}
		public override string example()
		{
			return "A A b b c";
		}
		public override string name ()
		{
			return "Two Pair";
		}
		public override string iOSToken ()
		{
			return "mrdodge.TwoPair";
		}
		public override string AndroidToken ()
		{
			return "ACHIEVEMENT_ID_TWO_PAIR";
		}
	}
	
	public class OnePair : Figure
	{
		public OnePair(Figures f, int i) : base (f, i)
		{}
		public override bool matches()
		{
			// For example, counts 2,1,1,1. none(3) excludes a pair plus a triple.
			if(count(2) == 1 && none(3) && p.birdsCount == 5)
				return true;
			return false;
		}
		
		public override int points()
		{
			return 200;
		}
		public override string example()
		{
			return "A A b cd";
		}
		public override string name ()
		{
			return "One Pair";
		}
		public override string iOSToken ()
		{
			return "mrdodge.OnePair";
		}
		public override string AndroidToken ()
		{
			return "ACHIEVEMENT_ID_ONE_PAIR";
		}		
	}
	
	/// <summary>
	/// Returns null when no figure matches. combinationCount only grows on a match.
	/// </summary>
	public Figure CheckTheFigure(List<PtakLogic> birds)
	{
		calculate(birds);

		foreach (Figure f in possibilites)
		{
			if(f.matches())
			{	
				combinationCount++;
				// encode runs right after calculate, so its letters still correspond to types.
				f.uniqueCombination = isUniqueCombination(encode());
				f.uniqueFigure = isUniqueFigure(f.name());
				return f;
			}	
		}
		return null;
	}
	
	/// <summary>
	/// Returns true only the first time a name is seen, and counts every call.
	/// </summary>
	public bool isUniqueFigure(string figure)
	{
		if(uniqueIndex.Contains(figure))
		{
			uniqueIndex[figure] = (int)uniqueIndex[figure]+1;
			return false;
		} else {
			uniqueIndex[figure] = 1;
			return true;
		}
	}
	
	public bool isUniqueCombination(string figure)
	{
		if(combinationIndex.Contains(figure))
		{
			combinationIndex[figure] = (int)combinationIndex[figure]+1;
			return false;
		} else {
			combinationIndex[figure] = 1;
			return true;
		}
	}
	
	/// <summary>
	/// Checked front to back, in the order set in the constructor.
	/// </summary>
	public	Figure[] possibilites;
	
	/// <summary>
	/// Bit t is set when at least one bird of type t was counted.
	/// </summary>
	int birdsFlags;
	/// <summary>
	/// Size of the whole list passed in, including birds skipped by the filter.
	/// </summary>
	int birdsCount;
	
	public void calculate(List<PtakLogic> birds)
	{
		// Clears the cached visualize string so it reflects the new counts.
		visualizationCache = null;
		birdsFlags = 0;
		birdsCount = birds.Count;
		// Resets priority to the slot index, because a previous visualize may have reordered the
		// array.
		for (int i=0; i<birdsCounts.Length; i++){
			 birdsCounts[i].count = 0;
			 birdsCounts[i].priority = i;
		}
		
		foreach (PtakLogic bird in birds)
		{
			// Only working birds at least 0.25 seconds old by Time.time are counted. ptakType must
			// be 0 to 3 to index the array.
			if(bird.working && bird.birdAge + 0.25f <= Time.time)
			{
				birdsCounts[bird.ptakType].count++;
				birdsFlags |= 1 << bird.ptakType;
			}
		}
		
		
	}
	
	/// <summary>
	/// Builds one letter per figure in possibilites order, separated by spaces: C if that figure's
	/// name is in uniqueIndex, U otherwise, so nine letters in all.
	/// </summary>
	public string checkFullfillness()
	{
		
		string ret = string.Empty ;
		
		for(int i = 0; i < possibilites.Length; i++)
		{
			Figure f = possibilites[i];
			if(i!=0) ret +=" ";
			ret += uniqueIndex.Contains(f.name()) ? "C" : "U";
		}
		
		return ret;
	}
}
