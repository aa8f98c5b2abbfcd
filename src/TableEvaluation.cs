/*
 * Moves one evaluation record into a Packet, and a Packet into a Template. Pull copies the
 * submission fields, then merges in the values stored as Packet markup in the DataPacket field. It
 * copies review and result fields only as far as the Result code says they exist. ToTemplate
 * substitutes those values and sets flag-only tokens for positive amounts and for the result code.
 */
using System;
using System.Data;

using Library;
using DataNetCommon;
using DataNetModule;

namespace DataNetUtil
{
	public class TableEvaluation
	{
		public static void Pull(Packet p, TableBasic t)
		{
			TableEvaluation.Pull(p,ModuleData.FromTable(t));
		}
		public static void Pull(Packet p, ModuleData d)
		{	p["EvalNumber"] = (string)d.GetField("EvalNumber");
			p["DateSubmit"] = (System.DateTime)d.GetField("DateSubmit");
			p["SubmitBy"] = (string)d.GetField("SubmitBy");
			p["SubmitPerson"] = (string)d.GetField("SubmitPerson");
			p["SubmitProduct"] = (string)d.GetField("SubmitProduct");
			p["SubmitBenefit"] = (decimal)d.GetField("SubmitBenefit");
			p["SubmitPremSingle"] = (decimal)d.GetField("SubmitPremSingle");
			p["SubmitPremAnnual"] = (decimal)d.GetField("SubmitPremAnnual");
			// DataPacket holds Packet markup whose values are imported into p after the fields set
			// above.
			Packet packet_score = new Packet();
			packet_score.MarkupIn((string)d.GetField("DataPacket"),"Packet");
			p.Import(packet_score);

			//
			long n_result = (long)d.GetField("Result");
			p["Result"] = n_result;
			if (n_result > 0)
			{	p["DateReview"] = (System.DateTime)d.GetField("DateReview");
				p["ReviewBy"] = (string)d.GetField("ReviewBy");
				if (n_result > 1)
				{	p["DateResult"] = (System.DateTime)d.GetField("DateResult");
					p["ResultBy"] = (string)d.GetField("ResultBy");
				}
			}
		}
		//
		public static void ToTemplate(Template layout, Packet p)
		{
			//
			layout.SubToken("$EvalNumber",p.GetString("EvalNumber"));
			layout.SubToken("$DateSubmit",p.GetDateTime("DateSubmit").ToString("d"));
			layout.SubToken("$SubmitBy",p.GetString("SubmitBy"));
			layout.SubToken("$SubmitPerson",p.GetString("SubmitPerson"));
			layout.SubToken("$SubmitProduct",p.GetString("SubmitProduct"));
			// The $Has tokens are set only for amounts above zero, while the dollar texts are
			// substituted either way.
			if (p.GetDecimal("SubmitBenefit") > 0)
			{	layout.SubToken("$HasBenefit");
			}
			layout.SubToken("$SubmitBenefit",TextForm.SetDollar(p.GetDecimal("SubmitBenefit"),0));
			if (p.GetDecimal("SubmitPremSingle") > 0)
			{	layout.SubToken("$HasPremSingle");
			}
			if (p.GetDecimal("SubmitPremAnnual") > 0)
			{	layout.SubToken("$HasPremAnnual");
			}
			layout.SubToken("$SubmitPremSingle",TextForm.SetDollar(p.GetDecimal("SubmitPremSingle"),0));
			layout.SubToken("$SubmitPremAnnual",TextForm.SetDollar(p.GetDecimal("SubmitPremAnnual"),0));

			//
			long n_result = p.GetInt64("Result");
			// Sets a numbered token such as $Result2 for code 2 as well as a named one from the
			// switch; a code outside the four named cases gets only the numbered token.
			layout.SubToken("$Result" + n_result.ToString());
			switch (n_result)
			{	case (long)MyEvalResult.Unassigned:
					layout.SubToken("$IsUnassigned");
					break;
				case (long)MyEvalResult.Review:
					layout.SubToken("$IsReview");
					break;
				case (long)MyEvalResult.Approved:
					layout.SubToken("$IsApproved");
					break;
				case (long)MyEvalResult.Declined:
					layout.SubToken("$IsDeclined");
					break;
			}
			if (n_result > 0)
			{	layout.SubToken("$DateReview",p.GetDateTime("DateReview").ToString("d"));
				layout.SubToken("$ReviewBy",p.GetString("ReviewBy"));
				if (n_result > 1)
				{	layout.SubToken("$DateResult",p.GetDateTime("DateResult").ToString("d"));
					layout.SubToken("$ResultBy",p.GetString("ResultBy"));
				}
			}
		}
	}
}
