/*
 * Builds random coded words by joining 2 to 4 three-letter chunks taken from a fixed string,
 * sometimes with a dash before the last chunk.
 */
using System;

using UnityEngine;

using FictionEngine.Engine;

namespace FictionEngine.Engine.Generators
{
	[UnityEngine.Scripting.Preserve]
	public class AlienWordsGenerator : ICodedWordsGenerator
	{
		private string m_random = "ActtisrifkomAlmnalkilgulAneldurmanAsalmtelsemAvoensumAzalcerzocBarraxamgalBarsulendelaBartardagrisBilkesgulrylBrourtalnalCamadkessavCormimnogtarCronbanlephinDanarbkilbonDanrishbanmasDuradbartroDurkurkilkarEladargamondElajacamkessEramrintarFedineholmasFedtalalaronFirmerbriltaGalsenxedanGamthfiramGanyinnogtelGloglikomwatGlohokomxGohtopguldurHolmurylvarHonkarjosenIlinemelsemIneyatarrutIsakcrontopIsfedalmjaJoraxborbKalbelnikbilKesasgessrylKessbanonenLanbrilkilantLeonunphiLexantrylLidtessdormanLorkombakkarLoruntrosnogMimalmyinholMimzalumkarMusjolbakNabmelvarmimNicerrishtopNikmerineiNogendthalNubsengallidNuzocantakOmonelvoOndmasoorifOnwatsavimOoasjumumOobinankamOrdArblidasphiOrdArbvalnogbinOrdKamtessmanadOrdNalzalwatgalOrdRinjumkammusOrdUngallorlanOrisjumphiOumglikarPhilanzeluPinookadarRessenmelssRinnalelagulRishhotatalaRishlidrinlanRishomgessrifRoncajumooRylsemnaldanRyltromyrbelSavzelakvoSelpinakniSemleslusbonSulyinnablanTahonkarraxTalanborgloTartalcalerTatphinrishonTattantardarTopkedorcomTopverholerUkurtanvoUladonddarUlkamkagliVarbanelnikVarkaglionVarnatvolidXbakgalrutXebaknabrylXelecortalXmuskarbonZelantrosphin";
		
		public string Generate (string word)
		{
			// Random.Range with ints excludes the upper bound, so this yields 2, 3 or 4.
			int numberOfSyllables = UnityEngine.Random.Range ( 2, 5 );
			
			// Values run from 0 to 5 and only 1 adds a dash, a 1-in-6 chance.
			int addDash = UnityEngine.Random.Range ( 0, 6 );
			
			string gen = "";
			
			for ( ; numberOfSyllables > 0; numberOfSyllables-- )
			{
				// The dash goes before the last chunk: with 3 chunks the result reads chunk,
				// chunk, dash, chunk.
				if ( addDash == 1 && numberOfSyllables == 1 )
				{
					gen += "-";
				}
				
				int id = UnityEngine.Random.Range ( 0, 100 );
				// Chunk starts are multiples of 3 from 0 to 297, so the string must hold at least
				// 300 characters.
				id *= 3;
				
				gen += m_random.Substring ( id, 3 );
			}
			
			return gen;
		}
	}
}
