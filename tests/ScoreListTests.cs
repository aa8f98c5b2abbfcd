using System;
using System.Text;
using Xunit;

using DataNetUtil;

namespace DataNetUtil.Tests
{
	public class ScoreListTests
	{
		static string Item(string name, int score, int total, bool veto, string comments)
		{	return "<ScoreItem Code=\"" + name + "\" Name=\"" + name + "\" Score=\"" + score + "\" Total=\"" + total + "\" Veto=\"" + veto + "\">"
				+ System.Convert.ToBase64String(Encoding.UTF8.GetBytes(comments)) + "</ScoreItem>";
		}

		[Fact]
		public void ReadsItemsAndWritesThemBack()
		{	ScoreList list = new ScoreList("<ScoreList Date=\"2026-05-01T10:30:00\" Version=\"2.1\">"
				+ Item("A",8,10,false,"Façade — über") + Item("B",3,20,true,"second") + "</ScoreList>");
			Assert.Equal(new DateTime(2026,5,1,10,30,0),list.date);
			Assert.Equal("2.1",list.version);
			Assert.Equal(2,list.Count);
			Assert.Equal("Façade — über",list[0].comments);
			Assert.Equal(3,list[1].score);
			Assert.Equal(20,list[1].total);
			Assert.Equal(11,list.score);
			Assert.Equal(30,list.total);
			Assert.Equal(11m*100/30,list.percent);
			Assert.True(list.veto);

			//
			ScoreList back = new ScoreList(list.MarkupOut());
			Assert.Equal(list.MarkupOut(),back.MarkupOut());
			Assert.Equal(list.date,back.date);
			Assert.Equal("Façade — über",back[0].comments);
			Assert.True(back[1].veto);
			Assert.False(back[0].veto);
		}

		[Fact]
		public void ListWithoutDateOrItemsWritesNoDateAndScoresZero()
		{	ScoreList list = new ScoreList("<ScoreList Version=\"1\"/>");
			Assert.DoesNotContain("Date",list.MarkupOut());
			Assert.Equal(0m,list.percent);
			Assert.False(list.veto);
		}

		[Fact]
		public void BadTextKeepsWhatWasReadBeforeTheFault()
		{	ScoreList list = new ScoreList("<ScoreList>" + Item("A",1,2,false,"a") + "</ScoreList>");
			list.MarkupIn(string.Empty);
			list.MarkupIn("<ScoreList><ScoreItem Name=\"B\"></ScoreList>");
			list.MarkupIn("<Other>" + Item("C",1,2,false,"c") + "</Other>");
			Assert.Equal(1,list.Count);

			// The second item's comments are not Base64: the first stays, the second and third are lost.
			list.MarkupIn("<ScoreList>" + Item("D",1,2,false,"d") + "<ScoreItem Name=\"E\">not base64!</ScoreItem>" + Item("F",1,2,false,"f") + "</ScoreList>");
			Assert.Equal(2,list.Count);
			Assert.Equal("D",list[1].name);
		}
	}
}
