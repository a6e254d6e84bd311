/*
 * Runs image-signature matching in three shapes: one query against the library held in
 * abmbiln.meLayer.imgLib (1:N), one signature against another (1:1), and every signature of a
 * query library against a target library (N:M). For N:M, results go to a text file plus .htm and
 * .html companions. A pair must pass compareRecord and is then scored by
 * abmbiln.meLayer.abmbilnsc.getScore, sometimes merged with abmbiln.scoreEngine through
 * computeScore, and it counts only at or above abmbiln.getThreshold(). Matches go into the
 * inherited out63 set, which the match methods clear before scoring and getOutput hands back, so
 * callers must read it before the next match. The N:M entry points reset sb, open the three files,
 * run a comparison loop and close the files on every exit path; the best-fit path also prunes
 * same-image matches that overlap by more than 60 percent.
 */
using System;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageSignaturList80;
//applet 80
//java port 1.1 - 2.2
namespace Peldador.TransApplet80.MatchingEngine80
{
	public class MatchingEngineObject : MatchingEngineObjectLow
	{
		/// <summary>
		/// Result set for the query being handled by the best-fit loop; it is taken from getOutput
		/// after each 1:N match and replaced by a pruned set in getRidOffOverlaps.
		/// </summary>
		private Results_1N results_1N_BestFit; // output
		/// <summary>
		/// Sorted copy of results_1N_BestFit; getRidOffOverlaps reads candidates from it while it
		/// rebuilds results_1N_BestFit.
		/// </summary>
		private Results_1N tempSort;
		/// <summary>
		/// Computes the overlap percentage of two x, y, w, h boxes for the pruning step.
		/// </summary>
		internal Overlap ov = new Overlap();

		public MatchingEngineObject(MatchingEngine abmbiln1) : base(abmbiln1)
		{
		}

		//signature comparison
		public bool match_1ToN(ImageSignature80 sig)
		{
			// Chooses the 1:N variant by isVersion2007 and reports any exception that escapes it
			// as false after logging it. A full garbage collection runs each time the chosen
			// variant returns normally.
			try
			{
				bool match63;

				if(isVersion2007)
				{
					match63 = neuralFilterMatch_1ToN_2007(sig);
				}
				else
				{
						match63 = neuralFilterMatch_1ToN(sig);
				}

				System.GC.Collect();
				return match63;
			}
			catch (System.Exception e)
			{
				appendText(e.ToString() + "\n");
				return false;
			}
		}
		//1:N
		//neural filter
		public bool neuralFilterMatch_1ToN(ImageSignature80 sig)
		{
			// Scans every signature of the library in abmbiln.meLayer.imgLib against sig and
			// records the hits in out63. Returns false on a missing input, a missing library or
			// list, a template mismatch or an exception, and true otherwise, even when nothing
			// matched.
			int m;
			int total_matches = 0;
			// error_code holds the last stage reached (1 input, 3 library, 4 list, 5 template
			// check, 6 and 7 scan), so the catch block can report where an exception happened.
			int error_code = 0;
			try
			{

				error_code = 1;
				if(sig==null)
				{
					appendText("No Signature! \n");
					return false;
				}
				ImageSignature80 sig2 = sig;
				error_code = 2;
				if(sig2 == null)
				{
					appendText("Signature convertion fails! \n");
					return false;
				}
				appendText(sig2.getImagePath() + sig2.getImageName() + "\n");

				error_code = 3;
				if(abmbiln.meLayer.imgLib==null)
				{
					appendText("No Image Library! \n");
					return false;
				}

				error_code = 4;
				ImageSignatureList list1 = abmbiln.meLayer.imgLib.getList();
				if(list1 == null)
				{
					appendText("Image Library fails! \n");
					return false;
				}
				if(canPrint)
				    appendText("2. Lib: " + list1.getN() + "\n");

				int sum = 0;

				error_code = 5;

				// The template check compares the query against only the first library item after
				// Reset, so every library item is taken to share that item's layout.
				list1.Reset();

				{
					if(!testTemplateVsLib(sig2,list1.CurrentItem()))
					{
						setText("Image Template MisMatch in 1: N Matching:\n");
						appendText("1 Length: " + sig2.getNumberOfAttributes() + "\n");
						appendText("N Length: " + list1.getM() + "\n");
						appendText("Training Length: " + bound_type.Length + "\n");
						return false;
					}
				}

				error_code = 6;
				// out63 is cleared only after every check has passed, so an early false return
				// leaves the previous call's results in place.
				out63.clear();
				m = list1.getN();

				error_code = 7;
				int ss = 0;
				// Reset again so the scan starts at the first item; Advance runs on every pass,
				// hit or not, which is what lets EndOfList end the loop.
				list1.Reset();
				while(!list1.EndOfList())
				{
					if(canPrint)
					    appendText(".");
					ImageSignature80 sig1 = list1.CurrentItem();

					if(compareRecord(sig2,sig1))
					{
						int score = abmbiln.meLayer.abmbilnsc.getScore(sig2,sig1,this.bound,this.abmtga);
						// The threshold is inclusive: with a threshold of 70, a score of 70 is
						// recorded and a score of 69 is skipped.
						if(score >= abmbiln.getThreshold())
						{
							sum++;

							// Signature type 1 records the hit with its key fields; any other type
							// records it without them.
							if(abmbiln.getSignatureType()==1)
							{
								outputRecordWithKey(sig1,score);
							}
							else
							{
								outputRecordWithoutKey(sig1,score);
							}

							appendText(sig1.getID() + " " + sig1.getImageName() + "\n" + score + "\n");
						}
					}
					ss++;
					list1.Advance();
					
				}
				// The total is only logged; the boolean result does not say whether any match was
				// found.
				total_matches += sum;
				appendText("Total Number of Matches = " + total_matches + "\n");
			}
			catch (System.Exception e)
			{
				appendText("Error Position: " + error_code + "\n" + e.ToString() + "\n");
				return false;
			}
			return true;
		}
		//production version during 1:N 2007
		//neuralFilterMatch with appletbinlo2007
		public bool neuralFilterMatch_1ToN_2007(ImageSignature80 sig)
		{
			// Same stages, checks and recording rules as neuralFilterMatch_1ToN, without the
			// progress dots printed under canPrint.
			int total_matches = 0;
			int error_code = 0;
			try
			{

				error_code = 1;
				if(sig==null)
				{
					appendText("No Signature! \n");
					return false;
				}
				ImageSignature80 sig2 = sig;
				error_code = 2;
				if(sig2 == null)
				{
					appendText("Signature convertion fails! \n");
					return false;
				}
				appendText(sig2.getImagePath() + sig2.getImageName() + "\n");

				error_code = 3;
				if(abmbiln.meLayer.imgLib==null)
				{
					appendText("No Image Library! \n");
					return false;
				}

				error_code = 4;
				ImageSignatureList list1 = abmbiln.meLayer.imgLib.getList();
				if(list1 == null)
				{
					appendText("Image Library fails! \n");
					return false;
				}
				
				if(canPrint)
				    appendText("2. Lib: " + list1.getN() + "\n");

				int sum = 0;

				error_code = 5;

				// testTemplateVsLib sees only the first library item, and the list is reset again
				// below so the scan starts there.
				list1.Reset();
				if(!testTemplateVsLib(sig2,list1.CurrentItem()))
				{
					setText("Image Template MisMatch in 1: N Matching:\n");
					appendText("1 Length: " + sig2.getNumberOfAttributes() + "\n");
					appendText("N Length: " + list1.getM() + "\n");
					appendText("Training Length: " + bound_type.Length + "\n");
					return false;
				}

				error_code = 6;
				out63.clear();
				list1.Reset();
				while(!list1.EndOfList())
				{
					ImageSignature80 sig1 = list1.CurrentItem();
					if(compareRecord(sig2,sig1))
					{
						int score = abmbiln.meLayer.abmbilnsc.getScore(sig2,sig1,this.bound,this.abmtga);
						// Inclusive threshold test on the raw getScore value; no score engine is
						// involved on this path.
						if(score >= abmbiln.getThreshold())
						{
							sum++;
							
							if(abmbiln.getSignatureType()==1)
							{
								outputRecordWithKey(sig1,score);
							}
							else
							{
								outputRecordWithoutKey(sig1,score);
							}
							
							appendText(sig1.getID() + " " + sig1.getImageName() + "\n" + score + "\n");
						}
					}
					list1.Advance();
				}
				total_matches += sum;
				appendText("Total Number of Matches = " + total_matches + "\n");
			}
			catch (System.Exception e)
			{
				appendText("Error Position: " + error_code + "\n" + e.ToString() + "\n");
				return false;
			}
			return true;
		}
		//for idlibo2002.cs
		public Results_1N match_1To1(ImageSignature80 sig, ImageSignature80 sig1)
		{
			// Runs the 1:1 comparison only for its effect on out63 and returns that set. The
			// numeric result, including -1 for a null input or an exception, is dropped, so
			// callers must read the set to learn the outcome.
			match_1To1_long(sig, sig1);
			return out63;
		}

		//1:1
		internal long match_1To1_long(ImageSignature80 sig, ImageSignature80 sig1)
		{
			ImageSignature80 sig2;
			// Returns -1 for a null input or an exception, 0 when compareRecord rejects the pair
			// or the score is below threshold, and the score otherwise.
			long score63 = 0;
			// out63 is cleared on entry, before the null checks, so even a -1 return leaves it
			// empty.
			out63.clear();
			try
			{
				if(sig==null)
				{
					appendText("No Signature! \n");
					return -1;
				}

				if(sig1==null)
				{
					appendText("No Signature! \n");
					return -1;
				}

				ImageSignature80 sigConverted = sig;
				if(sigConverted == null)
				{
					appendText("Signature convertion fails! \n");
					return -1;
				}
				appendText(sigConverted.getImagePath() + sigConverted.getImageName() + "\n");
				ImageSignature80 siga = sigConverted;
				sig2 = sig1;

				if(compareRecord(siga,sig2))
				{
					score63 = abmbiln.meLayer.abmbilnsc.getScore(siga,sig2,this.bound,this.abmtga);
					if(score63>=abmbiln.getThreshold())
					{
						appendText(sig2.getID() + " " + sig2.getImageName() + "\n" + score63 + "\n");
					}
					else
					{
						// A score below the threshold becomes 0, but the pair is still recorded
						// below, so a pair that passes compareRecord appears in out63 with score
						// 0, unlike the 1:N scans, which record only hits.
						score63 = 0;
					}

					if(abmbiln.getSignatureType()==1)
					{
						outputRecordWithKey(sig2,score63);
					}
					else
					{
						outputRecordWithoutKey(sig2,score63);
					}
				}
			}
			catch (System.Exception e)
			{
				appendText(e.ToString() + "\n");
				return -1;
			}
			return score63;
		}

		//1:1
		public Results_1N match_1To1_Diagnosis(ImageSignature80 sig, ImageSignature80 sig1, int code)
		{
			// Returns the shared out63 filled by the diagnosis variant; its numeric result is
			// dropped.
			match_1To1_long_diagnosis(sig, sig1, code);
			return out63;
		}

		public Results_1N getOutput()
		{
			// Returns the out63 field itself, so a later match call clears and refills the set the
			// caller is holding.
			return out63;
		}

		//JAVA 2002
		//used for 1U
		//N:M filtering interface
		public bool match_NToM(ImageLibrary a1_lib,ImageLibrary a2_lib,string fnb)
		{
			// Chooses the 2007 or older double loop by isVersion2007 and wraps it in open and
			// close. close runs on every exit, also when open failed, and the result is true only
			// if open, the loop and close all succeed.
			setText("Neural Filter Matching:\n Query Set + Target Set...\n");

			// A fresh StringBuilder discards the text that earlier runs built up in sb.
			sb = new System.Text.StringBuilder();

			bool match63 = open(fnb);
			if(!match63)
			{
				match63 = close();
				return false;
			}
			if(isVersion2007)
			{
				match63 = Compare_doubleLoop_2007(a1_lib,a2_lib);
			}
			else
			{
				match63 = Compare_doubleLoop(a1_lib,a2_lib);
			}
			if(! match63)
			{
				match63 = close();
				return false;
			}
			appendText(fnb + " generated!\n");

			match63 = close();
			if(!match63)
				return false;
			return true;
		}
		
		//tags on the images: use the maxpercent-overlap rule and get the total maxima instead of multiple results. 
		public bool tag_NToM(ImageLibrary a1_lib, ImageLibrary a2_lib, string fnb)
		{
			// Same open, run and close sequence as match_NToM, but it uses the tagging loop
			// whatever isVersion2007 is.
			setText("Neural Filter Matching:\n Query Set + Target Set...\n");
			sb = new System.Text.StringBuilder();

			bool match63 = open(fnb);
			if(!match63)
			{
				match63 = close();
				return false;
			}
			match63 = Compare_doubleLoop_2007_tagging(a1_lib,a2_lib);
			if(! match63)
			{
				match63 = close();
				return false;
			}
			appendText(fnb + " generated!\n");

			match63 = close();
			if(!match63)
				return false;
			return true;
		}

		//result only interface for online version
		public Results_1N tagResult_NToM(ImageLibrary a1_lib, ImageLibrary a2_lib, string fnb)
		{
			// Writes no setText banner. Returns the tagging loop's result set, or null when
			// opening or closing the output files fails.
			sb = new System.Text.StringBuilder();

			bool match63 = open(fnb);
			if(!match63)
			{
				match63 = close();
				return null;
			}
			Results_1N return_object = Compare_doubleLoop_2007_taggingResult(a1_lib,a2_lib);
			if(! match63)
			{
				match63 = close();
				return null;
			}
			appendText(fnb + " generated!\n");

			match63 = close();
			if(!match63)
				return null;
			return return_object;
		}

		//alogical version second best fit
		//output top ranks
		//with evidence: content[9] keeps the number of points in the match of that template.
		public Results_1N match_N_To_M(ImageLibrary a1_lib,ImageLibrary a2_lib,string fnb)
		{
			// A null result set from Compare_doubleLoop_2010 counts as failure; on success the
			// same set is returned after the files are closed.
			setText("Neural Filter Matching:\n Query Set + Target Set...\n");

			sb = new System.Text.StringBuilder();

			bool match63 = open(fnb);
			if(!match63)
			{
				match63 = close();
				return null;
			}
			Results_1N totalResults = Compare_doubleLoop_2010(a1_lib,a2_lib);
			if(totalResults == null)
			{
				match63 = close();
				return null;
			}
			appendText(fnb + " generated!\n");

			match63 = close();
			if(!match63)
				return null;
			return totalResults;
		}

		//java 2002
		private bool open(string fnb)
		{
			// Opens the main file, then an .htm and an .html file whose names replace everything
			// from the last dot of fnb: "run/out.txt" gives "run/out.htm" and "run/out.html". A
			// name with no dot makes LastIndexOf return -1 and Substring throw
			// ArgumentOutOfRangeException. Stops with false at the first file that fails to open.
			bool test1 = abmf.open(fnb);
			if(!test1)
				return false;

			int index1 = fnb.LastIndexOf(".");
			string fnb2 = fnb.Substring(0,index1) + ".htm";
			bool test2 = abmf1.open(fnb2);
			if(!test2)
				return false;
			// Each HTML file starts with a charset meta line and then the html and body tags that
			// close() ends.
			abmf1.print("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">");
			abmf1.print("<html>");
			abmf1.print("<body>");

			//open html file
			string fnb3 = fnb.Substring(0,index1) + ".html";
			bool test3 = abmf2.open(fnb3);
			if(!test3)
				return false;
			abmf2.print("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">");
			abmf2.print("<html>");
			abmf2.print("<body>");

			return true;
		}

		private bool open_old(string fnb)
		{
			// Single-file variant: it writes the html and body opening tags only when
			// getNeuralOutputType() is 1, which matches close_old.
			bool test = abmf.open(fnb);
			if(!test)
				return false;

			if(abmbiln.getNeuralOutputType()==1)
			{
				abmf.print("<html>");
				abmf.print("<body>");
			}
			return true;
		}

		//closing output files: text, htm, html
		private bool close()
		{
			// All three files are closed even when an earlier close fails; the result is true only
			// when all three succeed.
			bool match63 = abmf.outputClose();

			//htm
			abmf1.print("</body>");
			abmf1.print("</html>");
			bool match1 = abmf1.outputClose();

			//html
			abmf2.print("</body>");
			abmf2.print("</html>");
			bool match2 = abmf2.outputClose();

			if(match63 && match1 && match2)
				return true;
			return false;
		}

		private bool close_old()
		{
			// Closing tags are written under the same output-type condition that open_old used for
			// the opening tags.
			if(abmbiln.getNeuralOutputType()==1)
			{
				abmf.print("</body>");
				abmf.print("</html>");
			}

			return abmf.outputClose();
		}
		
		//for idlibo2002.cs
		public Results_1N match_1To1(ImageSignature80 sig, ImageSignature80 sig1, int code)
		{
			// Like the two-argument match_1To1, but it runs the score-engine 1:1 variant and
			// passes code along.
			match_1To1_long(sig, sig1, code);
			return out63;
		}

		//1:1
		internal long match_1To1_long(ImageSignature80 sig, ImageSignature80 sig1, int code)
		{
			ImageSignature80 sig2;
			// Returns the same codes as the two-argument overload, but the library score is merged
			// with the score engine's score through computeScore before the threshold test.
			long score63 = 0;
			out63.clear();
			try
			{
				if(sig==null)
				{
					appendText("No Signature! \n");
					return -1;
				}

				if(sig1==null)
				{
					appendText("No Signature! \n");
					return -1;
				}

				ImageSignature80 sigConverted = sig;
				if(sigConverted == null)
				{
					appendText("Signature convertion fails! \n");
					return -1;
				}
				appendText(sigConverted.getImagePath() + sigConverted.getImageName() + "\n");
				ImageSignature80 siga = sigConverted;
				sig2 = sig1;

				if(compareRecord(siga,sig2))
				{
					score63 = abmbiln.meLayer.abmbilnsc.getScore(siga,sig2,this.bound,this.abmtga);
					long fmsc = 0;
					// With no score engine the engine part is 0, and computeScore still runs on
					// it.
					if(abmbiln.scoreEngine==null)
						fmsc = 0;
					else
						fmsc = abmbiln.scoreEngine.getScore(siga);
					score63 = computeScore(score63, fmsc);
					if(score63>=abmbiln.getThreshold())
					{
						appendText(sig2.getID() + " " + sig2.getImageName() + "\n" + score63 + "\n");
					}
					else
					{
						score63 = 0;
					}
					if(abmbiln.getSignatureType()==1)
					{
						outputRecordWithKey(sig2,score63);
					}
					else
					{
						outputRecordWithoutKey(sig2,score63);
					}
				}
			}
			catch (System.Exception e)
			{
				appendText(e.ToString() + "\n");
				return -1;
			}
			return score63;
		}

		//1:1
		internal long match_1To1_long_diagnosis(ImageSignature80 sig, ImageSignature80 sig1, int code)
		{
			// Diagnosis variant: it uses compareRecord_diagnosis, logs the raw score and the
			// threshold before merging, and logs the final score on a normal exit but not on a -1
			// return.
			ImageSignature80 sig2;
			long score63 = 0;
			out63.clear();
			try
			{
				if(sig==null)
				{
					appendText("No Signature! \n");
					return -1;
				}

				if(sig1==null)
				{
					appendText("No Signature! \n");
					return -1;
				}

				ImageSignature80 sigConverted = sig;
				if(sigConverted == null)
				{
					appendText("Signature convertion fails! \n");
					return -1;
				}
				appendText(sigConverted.getImagePath() + sigConverted.getImageName() + "\n");
				ImageSignature80 siga = sigConverted;
				sig2 = sig1;

				if(compareRecord_diagnosis(siga,sig2))
				{
					score63 = abmbiln.meLayer.abmbilnsc.getScore(siga,sig2,this.bound,this.abmtga);
					appendText(" Score =" + score63 + "  " + abmbiln.getThreshold() + "\n");
					long fmsc = 0;
					if(abmbiln.scoreEngine==null)
						fmsc = 0;
					else
						fmsc = abmbiln.scoreEngine.getScore(siga);
					// A negative engine score is clamped to 0 here; the other score-engine paths
					// pass it to computeScore unchanged.
					if(fmsc<0)
						fmsc = 0;
					score63 = computeScore(score63, fmsc);
					if(score63>=abmbiln.getThreshold())
					{
						appendText(sig2.getID() + " " + sig2.getImageName() + "\n" + score63 + "\n");
					}
					else
					{
						score63 = 0;
					}
					if(abmbiln.getSignatureType()==1)
					{
						outputRecordWithKey(sig2,score63);
					}
					else
					{
						outputRecordWithoutKey(sig2,score63);
					}
				}
			}
			catch (System.Exception e)
			{
				appendText(e.ToString() + "\n");
				return -1;
			}
			appendText(" Score =" + score63 + "\n");
			return score63;
		}

		//applet 80
		public bool match_1ToN(ImageSignature80 sig, int code)
		{
			// Always runs the score-engine 1:N scan, whatever isVersion2007 is.
			try
			{
				bool match63 = false;
					match63 = neuralFilterMatch_1ToN_withScoreEngine(sig);
				System.GC.Collect();
				return match63;
			}
			catch (System.Exception e)
			{
				appendText(e.ToString() + "\n");
				return false;
			}
		}
		//production version
		//neuralFilterMatch with appletbinlo2007
		//neural filter
		public bool neuralFilterMatch_1ToN_withScoreEngine(ImageSignature80 sig)
		{
			// Same stages, error codes and recording rules as the other 1:N scans, except that
			// each library score is merged with the score engine's score for the query.
			int total_matches = 0;
			int error_code = 0;
			try
			{

				error_code = 1;
				if(sig==null)
				{
					appendText("No Signature! \n");
					return false;
				}
				ImageSignature80 sig2 = sig;
				error_code = 2;
				if(sig2 == null)
				{
					appendText("Signature convertion fails! \n");
					return false;
				}
				appendText(sig2.getImagePath() + sig2.getImageName() + "\n");

				error_code = 3;
				if(abmbiln.meLayer.imgLib==null)
				{
					appendText("No Image Library! \n");
					return false;
				}

				error_code = 4;
				ImageSignatureList list1 = abmbiln.meLayer.imgLib.getList();
				if(list1 == null)
				{
					appendText("Image Library fails! \n");
					return false;
				}
				if(canPrint)
				    appendText("2. Lib: " + list1.getN() + "\n");

				int sum = 0;

				error_code = 5;

				list1.Reset();

				{
					if(!testTemplateVsLib(sig2,list1.CurrentItem()))
					{
						setText("Image Template MisMatch in 1: N Matching:\n");
						appendText("1 Length: " + sig2.getNumberOfAttributes() + "\n");
						appendText("N Length: " + list1.getM() + "\n");
						appendText("Training Length: " + bound_type.Length + "\n");
						return false;
					}
				}
				error_code = 6;
				out63.clear();
				list1.Reset();
				while(!list1.EndOfList())
				{
					ImageSignature80 sig1 = list1.CurrentItem();
					if(compareRecord(sig2,sig1))
					{
						long score = abmbiln.meLayer.abmbilnsc.getScore(sig2,sig1,this.bound,this.abmtga);
						long fmsc = 0;
						if(abmbiln.scoreEngine==null)
							fmsc = 0;
						else
							fmsc = abmbiln.scoreEngine.getScore(sig2);
						score = computeScore(score, fmsc);
						// The inclusive threshold applies to the merged score, not to the raw
						// library score.
						if(score >= abmbiln.getThreshold())
						{
							sum++;
							if(abmbiln.getSignatureType()==1)
							{
								outputRecordWithKey(sig1,score);
							}
							else
							{
								outputRecordWithoutKey(sig1,score);
							}
							appendText(sig1.getID() + " " + sig1.getImageName() + "\n" + score + "\n");
						}
					}
					list1.Advance();
				}
				total_matches += sum;
				appendText("Total Number of Matches = " + total_matches + "\n");
			}
			catch (System.Exception e)
			{
				appendText("Error Position: " + error_code + "\n" + e.ToString() + "\n");
				return false;
			}
			return true;
		}

		//JAVA 2002
		//used for 1U
		//N:M filtering interface
		public bool match_NToM(ImageLibrary a1_lib,ImageLibrary a2_lib,string fnb,int code)
		{
			setText("Neural Filter Matching:\n Query Set + Target Set...\n");

			sb = new System.Text.StringBuilder();
			// Always runs the 2007 double loop and passes code to it, whatever isVersion2007 is.
			bool match63 = open(fnb);
			if(!match63)
			{
				match63 = close();
				return false;
			}
			match63 = Compare_doubleLoop_2007(a1_lib,a2_lib,code);
			if(!match63)
			{
				match63 = close();
				return false;
			}
			appendText(fnb + " generated!\n");

			match63 = close();
			if(!match63)
				return false;
			return true;
		}

		//applet 80
		//android port 2010
		//N:M filtering interface
		public bool match_NToM_BestMatch(ImageLibrary a1_lib,ImageLibrary a2_lib,string fnb)
		{
			setText("Neural Filter Matching:\n Query Set + Target Set...\n");

			sb = new System.Text.StringBuilder();

			// Same open, run and close sequence, running the best-fit loop that prunes overlapping
			// matches for each query.
			bool match63 = open(fnb);
			if(!match63)
			{
				match63 = close();
				return false;
			}
			match63 = Compare_doubleLoop_2007_BestMatch(a1_lib,a2_lib);
			if(! match63)
			{
				match63 = close();
				return false;
			}
			appendText(fnb + " generated!\n");

			match63 = close();
			if(!match63)
				return false;
			return true;
		}

		//for 1U
		protected bool Compare_doubleLoop_2007_BestMatch(ImageLibrary a1_lib,ImageLibrary a2_lib)
		{

			// Checks both libraries and their lists, fills a1_list and a2_list, and compares the
			// first item of each list against the template. It then makes a2_lib the library that
			// the 1:N scans read and runs the outer loop.
			if(canPrint)
				appendText("1. test both lib.\n");

			bool match63 = testBothLib(a1_lib,a2_lib);
			if(!match63)
				return false;

			if(canPrint)
				appendText("2. test both array.\n");
			//converting data format for easier manipulation
			a1_list = a1_lib.getList();
			int m = (int)a1_list.getN();
	        if(canPrint)
			    appendText("Array1: " + m + "\n");
			
			a2_list = a2_lib.getList();
			int n = (int)a2_list.getN();
	        if(canPrint)
			    appendText("Array1: " + n + "\n");

			match63 = testBothArray_2007();
			if(!match63)
				return false;

	        if(canPrint)
			    appendText("3. test both array.\n");
			
			// Both lists are reset so the template check uses the first signature of each.
			a1_list.Reset();
			a2_list.Reset();
			match63 = testTemplateVsLib(a1_list.CurrentItem(),a2_list.CurrentItem());
			if(!match63)
			{
				appendText("Image Template MisMatch in N: M Matching:\n");
				appendText("a1.txt file: " + a1_list.getM() + "\n");
				appendText("a2.txt file: " + a2_list.getM() + "\n");
				appendText("Training Length: " + bound_type.Length + "\n");
				return false;
			}

			if(canPrint)
			    appendText("Test completed.\n");

			// The 1:N scans read abmbiln.meLayer.imgLib, so this assignment makes a2_lib the
			// target of every per-query match, and it stays set after the method returns.
			abmbiln.meLayer.imgLib = a2_lib;

			//outer loop
			return Compare_doubleLoop_start_2007_BestFit();
		}

		//1:N for each query, overlap protection algorithm
		private bool Compare_doubleLoop_start_2007_BestFit()
		{
			// For each query in a1_list it runs findMatch, reads out63 through getOutput and
			// prunes overlaps when there is more than one match. It then prints the kept matches
			// and adds their count to countsum. A failed findMatch aborts the whole run with
			// false; a null or no-match result skips only that query.
			countsum = 0;
			try
			{
				a1_list.Reset();
				//outer
				int count = 0;
				while(!a1_list.EndOfList())
				{
					// Every tenth query (count 9, 19, 29 and so on) a line break goes to the
					// engine's text output.
					if(count%10==9)
					{
						abmbiln.setText("\n");
					}
					appendText(count + "\n");

					ImageSignature80 sigi = a1_list.CurrentItem();

					appendText2(sigi.getImagePath() + sigi.getImageName());
					bool match63 = abmbiln.meLayer.findMatch(sigi);
					if(!match63)
					{
						appendText("1:N Matching fails!\n");
						return false;
					}

					results_1N_BestFit = getOutput();

					if(results_1N_BestFit == null)
					{
						appendText("NeuralFilter 1:N Matching fails!\n");
						count++;
						a1_list.Advance();
						continue;
					}

					if(results_1N_BestFit.getStatus() == false )
					{
						appendText("No Match!\n");
						count++;
						a1_list.Advance();
						continue;
					}
					// Pruning runs only when there are two or more matches. The 60 percent cut
					// drops a box that overlaps an already kept box of the same image by more than
					// 60 percent.
					if(results_1N_BestFit.getNumberOfMatches()>1)
					{
							int percentCut = 60;
							match63 = getRidOffOverlaps(percentCut);
					}
					
					//print results on screen
					appendText(results_1N_BestFit.toString() + "\n");
					appendText(results_1N_BestFit.getNumberOfMatches()+" matches!\n");
					// countsum counts matches after pruning, and it is reset to 0 at the start of
					// each run.
					countsum += results_1N_BestFit.getNumberOfMatches();
					for(int j=0; j<results_1N_BestFit.getNumberOfMatches(); j++)
					{
						appendText2(results_1N_BestFit.getImagePath(j) + results_1N_BestFit.getImageName(j));
						appendText2(results_1N_BestFit.getScore(j)+"");
					}
					appendText2("");

					count++;
					a1_list.Advance();
				}

			}
			catch (System.Exception e)
			{
				appendText(e.ToString() + "\n");
				return false;
			}
			appendText2("Total Number of Matches = " + countsum);
			return true;
		}

		//percent should cancel out no duplicates
		//but for overlaping, there must be at least more than ? percentage of points overlap
		//with temp.
		//according to overlaping rule
		//make sure each next matched does not overlid with ?%
		//previous matches
		//note: scores are sorted after this call. so as shape and pos..
		private bool getRidOffOverlaps(int percentCut)
		{
			// Greedy pruning: sorts results_1N_BestFit with sortWithKeys, starts a new set with
			// the first sorted entry, and adds each later entry only if no kept entry of the same
			// image overlaps it by more than percentCut. Example with cut 60: sorted A (img1), B
			// (img1, 70 percent over A) and C (img2) give A and C, and a 60 percent overlap for B
			// would keep it.
			try
			{
				tempSort = null;
				tempSort = results_1N_BestFit.sortWithKeys();
				results_1N_BestFit = null;
				results_1N_BestFit = new Results_1N();
				int i = 0;
				results_1N_BestFit.addScore(tempSort.getScore(0));
				results_1N_BestFit.addX(tempSort.getX(0));
				results_1N_BestFit.addY(tempSort.getY(0));
				results_1N_BestFit.addW(tempSort.getW(0));
				results_1N_BestFit.addH(tempSort.getH(0));
				results_1N_BestFit.addImageID(tempSort.getImageID(0));
				results_1N_BestFit.addImagePath(tempSort.getImagePath(0));
				results_1N_BestFit.addImageName(tempSort.getImageName(0));
				results_1N_BestFit.addR(tempSort.getR(0));
				// i is still 0 here, so the key fields also come from the first sorted entry.
				results_1N_BestFit.addKey0(tempSort.getKey0(i));
				results_1N_BestFit.addKey1(tempSort.getKey1(i));
				results_1N_BestFit.addKey2(tempSort.getKey2(i));
				results_1N_BestFit.addKey3(tempSort.getKey3(i));
				results_1N_BestFit.addKey4(tempSort.getKey4(i));
				results_1N_BestFit.addKey5(tempSort.getKey5(i));
				results_1N_BestFit.addKey6(tempSort.getKey6(i));
				results_1N_BestFit.addKey7(tempSort.getKey7(i));
				results_1N_BestFit.addKey8(tempSort.getKey8(i));
				results_1N_BestFit.addKey9(tempSort.getKey9(i));

				// Candidates are checked only against entries already kept, so a dropped candidate
				// never blocks a later one.
				for(i=1; i<tempSort.getNumberOfMatches(); i++)
				{
					bool match1 = true;
					int ii;
					for(ii=0; ii<results_1N_BestFit.getNumberOfMatches(); ii++)
					{
						bool test = false;
						if(test)
						{
							appendText(tempSort.getImageName(i)+" "+results_1N_BestFit.getImageName(ii)+
								" "+tempSort.getImageName(i).Equals(results_1N_BestFit.getImageName(ii))+" \n");
						}
						// Entries of different images never conflict, whatever their boxes.
						if(tempSort.getImageName(i).Equals(
							results_1N_BestFit.getImageName(ii)))
						{
							int percent = ov.getPercentage(
								tempSort.getX(i),tempSort.getY(i),tempSort.getW(i),tempSort.getH(i),
								results_1N_BestFit.getX(ii),results_1N_BestFit.getY(ii),results_1N_BestFit.getW(ii),results_1N_BestFit.getH(ii));
							if(percent>percentCut)
							{
								match1 = false;
							}
							if(test)
							{
							appendText(tempSort.getX(i)+" "+tempSort.getY(i)
								+" "+tempSort.getW(i)+" "+tempSort.getH(i)
								+" "+results_1N_BestFit.getX(ii)+" "+results_1N_BestFit.getY(ii)
								+" "+results_1N_BestFit.getW(ii)+" "+results_1N_BestFit.getH(ii)
								+" "+match1+" "+percent+"\n");
							}
						}
					}
					// A kept candidate is copied field by field, keys included, so the new set
					// carries the same columns as the sorted one.
					if(match1)
					{
						results_1N_BestFit.addScore(tempSort.getScore(i));
						results_1N_BestFit.addX(tempSort.getX(i));
						results_1N_BestFit.addY(tempSort.getY(i));
						results_1N_BestFit.addW(tempSort.getW(i));
						results_1N_BestFit.addH(tempSort.getH(i));
						results_1N_BestFit.addImageID(tempSort.getImageID(i));
						results_1N_BestFit.addImagePath(tempSort.getImagePath(i));
						results_1N_BestFit.addImageName(tempSort.getImageName(i));
						results_1N_BestFit.addR(tempSort.getR(i));
						results_1N_BestFit.addKey0(tempSort.getKey0(i));
						results_1N_BestFit.addKey1(tempSort.getKey1(i));
						results_1N_BestFit.addKey2(tempSort.getKey2(i));
						results_1N_BestFit.addKey3(tempSort.getKey3(i));
						results_1N_BestFit.addKey4(tempSort.getKey4(i));
						results_1N_BestFit.addKey5(tempSort.getKey5(i));
						results_1N_BestFit.addKey6(tempSort.getKey6(i));
						results_1N_BestFit.addKey7(tempSort.getKey7(i));
						results_1N_BestFit.addKey8(tempSort.getKey8(i));
						results_1N_BestFit.addKey9(tempSort.getKey9(i));
					}
				}
			}
			catch (System.Exception e)
			{
				// On an exception the message is logged, and results_1N_BestFit keeps the entries
				// copied so far.
				appendText(e.ToString() + "\n");
				return false;
			}

			return true;
		}

	}

}
