/*
 * Tests that TableEvaluation and TableProfileItem copy a DataRow, wrapped in TableBasic, into a
 * Packet, and that TableEvaluation.ToTemplate fills a Template from that packet. A helper builds a
 * one-row evaluation table, and the tests pull it into a new Packet. They then check plain fields,
 * entries taken from the XML DataPacket column, and the rendered template text. The Result value
 * decides which later-stage fields are expected.
 */
using System;
using System.Data;
using Xunit;

using Library;
using DataNetUtil;

namespace DataNetUtil.Tests
{
	public class TableTests
	{
		/// <summary>
		/// Columns are typed as string, DateTime, decimal and long so the packet getters see those
		/// types; only Result differs between calls.
		/// </summary>
		static TableBasic Evaluation(long result)
		{	DataTable t = new DataTable();
			foreach (string name in "EvalNumber SubmitBy SubmitPerson SubmitProduct ReviewBy ResultBy DataPacket".Split(' '))
			{	t.Columns.Add(name,typeof(string));
			}
			foreach (string name in "DateSubmit DateReview DateResult".Split(' '))
			{	t.Columns.Add(name,typeof(DateTime));
			}
			foreach (string name in "SubmitBenefit SubmitPremSingle SubmitPremAnnual".Split(' '))
			{	t.Columns.Add(name,typeof(decimal));
			}
			t.Columns.Add("Result",typeof(long));
			DataRow r = t.NewRow();
			r["EvalNumber"] = "E-17";
			r["SubmitBy"] = "agent";
			r["SubmitPerson"] = "Ann Lee";
			r["SubmitProduct"] = "Term 20";
			r["ReviewBy"] = "rita";
			r["ResultBy"] = "sam";
			// The XML children Score and Veto are expected to show up as their own packet entries.
			r["DataPacket"] = "<Packet><Score>47</Score><Veto>True</Veto></Packet>";
			r["DateSubmit"] = new DateTime(2026,3,1);
			r["DateReview"] = new DateTime(2026,3,2);
			r["DateResult"] = new DateTime(2026,3,3);
			r["SubmitBenefit"] = 250000m;
			r["SubmitPremSingle"] = 0m;
			r["SubmitPremAnnual"] = 1200m;
			r["Result"] = result;
			t.Rows.Add(r);
			return new TableBasic(r);
		}

		[Theory]
		[InlineData(0L)]
		[InlineData(1L)]
		[InlineData(2L)]
		public void EvaluationPullReadsReviewAndResultOnlyForTheirStages(long result)
		{	Packet p = new Packet();
			TableEvaluation.Pull(p,Evaluation(result));
			Assert.Equal("E-17",p.GetString("EvalNumber"));
			Assert.Equal("Ann Lee",p.GetString("SubmitPerson"));
			Assert.Equal(new DateTime(2026,3,1),p.GetDateTime("DateSubmit"));
			Assert.Equal(1200m,p.GetDecimal("SubmitPremAnnual"));
			Assert.Equal(result,p.GetInt64("Result"));
			Assert.Equal(47m,p.GetDecimal("Score"));
			Assert.Equal("True",p.GetString("Veto"));
			// ReviewBy is expected only when result is 1 or more; with result 0 the packet has no
			// entry, so this reads null.
			Assert.Equal((result > 0)?("rita"):(null),p["ReviewBy"]);
			// DateResult is expected only from result 2 up; for result 1 the getter is expected to
			// give a DateTime with 0 ticks.
			Assert.Equal((result > 1)?(new DateTime(2026,3,3).Ticks):(0),p.GetDateTime("DateResult").Ticks);
		}

		/// <summary>
		/// Marker lines whose flag is false should vanish, and a true flag renders empty and leaves
		/// a leading space; "$1,000" names no field and stays as written.
		/// </summary>
		const string Layout = "Evaluation $EvalNumber of $DateSubmit by $SubmitBy for $SubmitPerson ($SubmitProduct)\n"
			+ "$HasBenefit Benefit $SubmitBenefit\n$HasPremSingle Single $SubmitPremSingle\n$HasPremAnnual Annual $SubmitPremAnnual\n"
			+ "$IsUnassigned Unassigned\n$IsReview In review\n$IsApproved Approved\n$IsDeclined Declined\n"
			+ "$Result0 R0\n$Result1 R1\n$Result2 R2\n$Result3 R3\n"
			+ "Reviewed $DateReview by $ReviewBy\nDecided $DateResult by $ResultBy\nFee $1,000";

		[Fact]
		public void TemplateKeepsTheLinesThatTheRecordHas()
		{	Packet p = new Packet();
			TableEvaluation.Pull(p,Evaluation(2));
			Template t = new Template(Layout);
			TableEvaluation.ToTemplate(t,p);
			// The current culture's short date pattern is used so the expected text matches on any
			// machine.
			string d1 = new DateTime(2026,3,1).ToString("d");
			string d2 = new DateTime(2026,3,2).ToString("d");
			string d3 = new DateTime(2026,3,3).ToString("d");
			// For result 2 the Single line is dropped because SubmitPremSingle is 0, and only
			// Approved and R2 remain among the state lines.
			Assert.Equal("Evaluation E-17 of " + d1 + " by agent for Ann Lee (Term 20)\n Benefit $250,000\n Annual $1,200\n Approved\n R2\n"
				+ "Reviewed " + d2 + " by rita\nDecided " + d3 + " by sam\nFee $1,000",t.Text);

			//
			p = new Packet();
			TableEvaluation.Pull(p,Evaluation(0));
			t = new Template(Layout);
			TableEvaluation.ToTemplate(t,p);
			// For result 0 the Reviewed and Decided lines are gone as well, since their fields
			// were not pulled.
			Assert.Equal("Evaluation E-17 of " + d1 + " by agent for Ann Lee (Term 20)\n Benefit $250,000\n Annual $1,200\n Unassigned\n R0\nFee $1,000",t.Text);
		}

		[Fact]
		public void ProfilePullCopiesSourceAndPacket()
		{	DataTable t = new DataTable();
			t.Columns.Add("SourceTable");
			t.Columns.Add("SourceGuid");
			t.Columns.Add("DataPacket");
			DataRow r = t.Rows.Add("Evaluation","0f8e6c1a","<Packet><Name>Ann</Name></Packet>");
			Packet p = new Packet();
			TableProfileItem.Pull(p,new TableBasic(r));
			Assert.Equal("Evaluation",p.GetString("SourceTable"));
			Assert.Equal("0f8e6c1a",p.GetString("SourceGuid"));
			Assert.Equal("Ann",p.GetString("Name"));
		}
	}
}
