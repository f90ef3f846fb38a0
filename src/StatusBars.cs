/*
 * Draws the in-game heads-up display with a SpriteBatch the caller has already begun: a horizontal
 * health bar, a crawl gauge projected under the avatar, a vertical distance bar with distance
 * labels, a zero-padded score and a rank line. Draw only reads the player, avatar, level and
 * high-score objects passed in. The only state it keeps is in the rank fields, which carry the
 * rank and the time of its last change from frame to frame. Rank is rechecked at most once per 1.5
 * of totalTime, and a change makes the rank figure shrink from triple size. All plain text goes
 * through DrawLinedShadowText.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

//	NOTICE: The structure of the display makes this code look much more complicated than it really is, displaying things like this makes it difficult - so don't worry about it!

/// <summary>
/// StatusBars handles things like health bar, crawl bar, distance covered and so on
/// </summary>
namespace Dodge2 {
	public class StatusBars {
		//	Textures
		public Texture2D healthBar, healthBar25, healthBar50, healthBar75, healthBar100;
		public Texture2D distanceBar25, distanceBar50, distanceBar75, distanceBar100, crawlBar;
		/// <summary>
		/// The First variants cap the two ends of a bar, one of them drawn flipped, and the plain
		/// blocks fill the space between.
		/// </summary>
		public Texture2D barBlock, barBlockFirst, barBigBlock, barBigBlockFirst;

		//	Simple objects
		string healthString = "HEALTH";
		Vector2 healthPos = new Vector2(), healthBarPos = new Vector2(), healthBlockPosition = new Vector2();
		Color healthColour = Color.White;

		string crawlString = "CRAWL";
		Vector3 crawlProjectedPosition = new Vector3();
		Vector2 crawlPos = new Vector2(), crawlBarPos = new Vector2(), crawlBlockPosition = new Vector2();
		Color crawlColour = Color.White;
		
		string distanceString = "DISTANCE";
		Vector2 distancePos = new Vector2();
		
		string totalDistanceString = "";
		Vector2 totalDistancePos = new Vector2();

		Vector2 distanceBarPos = new Vector2(), distanceBlockPosition = new Vector2();
		Color distanceColour = Color.White;
		
		Vector2 distanceCoveredPos = new Vector2();
		string distanceCovered = "";
		
		string scoreString = "SCORE";
		Vector2 scorePos = new Vector2();

		string scoreFigureString = "";
		string zeroScoreString = "";
		string globalRankString = "";
		
		Vector2 rankPos = new Vector2();
		string rankFigureString = "";
		string outOfString = "";
		
		/// <summary>
		/// Rank shown, counting from 1; it persists across frames, and Draw rescans only when the
		/// score passes the entry one place above it or falls below the entry at its own place.
		/// </summary>
		public int rankNo = 0;
		/// <summary>
		/// Not assigned in this class; when true, the player's earlier score is already in the
		/// online list at myScoreExistingPosition, so both the rank and the total are reduced to
		/// avoid counting the player twice.
		/// </summary>
		public bool myScoreExistsGlobal = false;
		public int myScoreExistingPosition = 0;
		/// <summary>
		/// totalTime of the last rank change; it blocks the next check until 1.5 later and drives
		/// the shrinking of the rank figure.
		/// </summary>
		public float rankChangeTime = 0;

		Vector2 rankOrigin = new Vector2();
		float rankScale;

		int correctedRank, correctedTotal;

		/// <summary>
		/// Scratch values reused every frame; startBlock is shared by the health and distance bars
		/// and is reset before each use.
		/// </summary>
		int placeValue, lastDigit, startBlock;

		// Download and trial mode strings
		string download1 = "SEARCHING  ONLINE", download2 = "FOR  HIGHSCORES";
		string trial1 = "NOT  AVAILABLE  IN", trial2 = "TRIAL  MODE";
		
		/// <summary>
		/// Sets nothing, so every texture field must be assigned before Draw is called.
		/// </summary>
		public StatusBars(){}

		public void Draw(GraphicsDevice device, SpriteBatch spriteBatch, float totalTime, SpriteFont fontSmall, SpriteFont fontRegular, SpriteFont fontLarge, Matrix viewMatrix, Matrix projectionMatrix, Player player, Avatar avatar, LevelManager levelManager, HighScores highScoresOnline, HighScores highScoresOffline, bool practiceMode, bool trialMode, Codes codes, MenuStageFinish menuStageFinish, MenuStageFail menuStageFail) {
			//	HEALTH BAR
			//	HEALTH
			healthPos = new Vector2(640, 648) + new Vector2(-270, -33);
			DrawLinedShadowText(spriteBatch, fontSmall, healthString, healthPos, Color.White);
			
			//	Health Bar
			healthBarPos = healthPos + new Vector2(89, -3);
			// The frame is drawn slightly transparent and before the blocks, so the blocks sit on
			// top of it.
			spriteBatch.Draw(healthBar, healthBarPos, null, new Color(255, 255, 255, 220), MathHelper.ToRadians(0), Vector2.Zero, 1, SpriteEffects.None, 0);
			// At 1 or below nothing is filled. Health maps onto 188 blocks of 2 pixels. A full bar
			// is one pre-made texture, and each quarter reached is also one texture, so the loop
			// starts at block 47, 94 or 141 and 94, 188 or 282 pixels further right.
			if (player.healthDelayed > 1) {
				healthBlockPosition = healthBarPos + new Vector2(0, 2);
				startBlock = 0;
				if (player.healthDelayed == 100) {
					spriteBatch.Draw(healthBar100, healthBlockPosition + new Vector2(2, 0), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
				} else {
					if (player.healthDelayed >= 75) {
						spriteBatch.Draw(healthBar75, healthBlockPosition + new Vector2(2, 0), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
						startBlock = 141;
						healthBlockPosition += new Vector2(282, 0);
					} else if (player.healthDelayed >= 50) {
						spriteBatch.Draw(healthBar50, healthBlockPosition + new Vector2(2, 0), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
						startBlock = 94;
						healthBlockPosition += new Vector2(188, 0);
					} else if (player.healthDelayed >= 25) {
						spriteBatch.Draw(healthBar25, healthBlockPosition + new Vector2(2, 0), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
						startBlock = 47;
						healthBlockPosition += new Vector2(94, 0);
					}
					// 0.5319149 is 100/188, so block c lights once health reaches c × 100/188.
					// Example: health 60 draws healthBar50, then blocks 94 to 112 (112 gives 59.6,
					// 113 gives 60.1). The position moves 2 pixels for every block, whether it is
					// drawn or not.
					for (int c = startBlock; c < 188; c ++) {
						healthBlockPosition += new Vector2(2, 0);
						// Colour runs from red (255, 30, 0) at block 0 to green (68, 254, 0) at
						// block 187.
						if (player.healthDelayed >= 0.5319149f*c) {
							//	Calculate the health colour
							healthColour = new Color(255 - c, 30 + (int)(c * 1.2f), 0);
							
							// Blocks 0 and 187 use the end-cap texture, the last one flipped, so
							// the fill is closed at both ends.
							if (c == 0) {
								spriteBatch.Draw(barBigBlockFirst, healthBlockPosition, null, healthColour, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
							}
							if (c > 0 && c < 187) {
								spriteBatch.Draw(barBigBlock, healthBlockPosition, null, healthColour, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
							}
							if (c == 187) {
								spriteBatch.Draw(barBigBlockFirst, healthBlockPosition, null, healthColour, 0, Vector2.Zero, 1, SpriteEffects.FlipHorizontally, 0);
							}
						}
					}
				}
			}
			
			//	CRAWL BAR... I mean CRAWL GAUGE
			//	CRAWL
			if (avatar.crawlCharge < 1 && avatar.animationDrawSelect != Avatar.AnimationDrawSelect.Faint && !levelManager.completed && avatar.Position.Z > levelManager.startLinePosition.Z) {
				// Shown only while the charge is below full, the avatar is not fainting, the level
				// is unfinished and the avatar is past the start line. Projecting the origin
				// through a translation to a point 10 units below the avatar gives that point's
				// screen position, and the label sits 150 pixels to its left.
				crawlProjectedPosition = device.Viewport.Project(Vector3.Zero, projectionMatrix, viewMatrix, Matrix.CreateTranslation(new Vector3(avatar.Position.X, avatar.Position.Y - 10, avatar.Position.Z)));
				crawlPos = new Vector2(crawlProjectedPosition.X - 150, crawlProjectedPosition.Y);
				DrawLinedShadowText(spriteBatch, fontSmall, crawlString, crawlPos, Color.White);
				
				//	Crawl Bar
				crawlBarPos = crawlPos + new Vector2(75, 5);
				spriteBatch.Draw(crawlBar, crawlBarPos, null, new Color(255, 255, 255, 220), MathHelper.ToRadians(0), Vector2.Zero, 1, SpriteEffects.None, 0);
				crawlBlockPosition = crawlBarPos + new Vector2(0, 2);
				// 93 blocks of 2 pixels; block d lights when crawlCharge reaches d/93, so a charge
				// of 0.5 fills blocks 0 to 46. Green rises by 2 per block from 30 to 214 while red
				// stays at 255.
				for (int d = 0; d < 93; d ++) {
					crawlBlockPosition += new Vector2(2, 0);
					if (avatar.crawlCharge >= d/93f) {
						//	Calculate the crawl colour
						crawlColour = new Color(255, 30 + 2*d, 0);
						
						if (d == 0) {
							spriteBatch.Draw(barBlockFirst, crawlBlockPosition, null, crawlColour, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
						}
						if (d > 0 && d < 92) {
							spriteBatch.Draw(barBlock, crawlBlockPosition, null, crawlColour, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
						}
						if (d == 92) {
							spriteBatch.Draw(barBlockFirst, crawlBlockPosition, null, crawlColour, 0, Vector2.Zero, 1, SpriteEffects.FlipHorizontally, 0);
						}
					}
				}
			}
			
			// The whole distance display is hidden while codes.statsDebug is set.
			if (!codes.statsDebug) {
				//	TOTAL DISTANCE
				distancePos = new Vector2(128, 360) + new Vector2(0, 190);
				DrawLinedShadowText(spriteBatch, fontSmall, distanceString, distancePos, Color.White);
				
				totalDistanceString = levelManager.distanceTotal.ToString() + " ft";
				// The total distance is centred horizontally on x = 178, with its top at y = 127.
				totalDistancePos = new Vector2(128, 360) + new Vector2(50 - fontSmall.MeasureString(totalDistanceString).X/2, -196 - 21 - 16);
				DrawLinedShadowText(spriteBatch, fontSmall, totalDistanceString, totalDistancePos, Color.White);
				totalDistancePos += (new Vector2(0, 15));
				
				//	Distance Bar
				distanceBarPos = distancePos + new Vector2(70, -10) - new Vector2(0, healthBar.Width);
				spriteBatch.Draw(healthBar, distanceBarPos, null, new Color(255, 255, 255, 220), MathHelper.ToRadians(90), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
				
				//	DISTANCE THROUGH LEVEL...
				if (levelManager.distancePercentage > 0) {
					// Blocks start at the bottom end of the bar and grow upward. As with health,
					// 100 uses one full texture, and each quarter reached uses a pre-made texture
					// 94 pixels tall, moving the start on by 47 blocks.
					distanceBlockPosition = distanceBarPos + new Vector2(0, healthBar.Width) + new Vector2(-2.5f,-2);
					startBlock = 0;
					if (levelManager.distancePercentage == 100) {
						spriteBatch.Draw(distanceBar100, distanceBlockPosition + new Vector2(-28.5f,-(94f*4)), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
					} else {
						if (levelManager.distancePercentage >= 75) {
							spriteBatch.Draw(distanceBar75, distanceBlockPosition + new Vector2(-28.5f,-(94f*3)), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
							startBlock = 141;
							distanceBlockPosition += new Vector2(0,-94f*3);
						} else if (levelManager.distancePercentage >= 50) {
							spriteBatch.Draw(distanceBar50, distanceBlockPosition + new Vector2(-28.5f,-(94f*2)), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
							startBlock = 94;
							distanceBlockPosition += new Vector2(0,-94f*2);
						} else if (levelManager.distancePercentage >= 25) {
							spriteBatch.Draw(distanceBar25, distanceBlockPosition + new Vector2(-28.5f,-(94f*1)), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
							startBlock = 47;
							distanceBlockPosition += new Vector2(0,-94f);
						}
						for (int e = startBlock; e < 188; e ++) {
							// Unlike the health loop, the 2-pixel step is taken only for lit
							// blocks, so afterwards distanceBlockPosition marks the top of the
							// fill. The colour moves from grey-blue (70, 110, 130) toward lighter
							// blue as e grows.
							if (levelManager.distancePercentage >= 0.5319149f*e) {
								distanceBlockPosition += new Vector2(0,-2);
								distanceColour = new Color(70 + (int)(e/1.8f), 110 + (int)(e/1.8f), 130 + e);
								if (e == 0) {
									spriteBatch.Draw(barBigBlockFirst, distanceBlockPosition, null, distanceColour, MathHelper.ToRadians(90), Vector2.Zero, 1, SpriteEffects.FlipHorizontally, 0);
								}
								if (e > 0 && e < 187) {
									spriteBatch.Draw(barBigBlock, distanceBlockPosition, null, distanceColour, MathHelper.ToRadians(90), Vector2.Zero, 1, SpriteEffects.None, 0);
								}
								if (e == 187) {
									spriteBatch.Draw(barBigBlockFirst, distanceBlockPosition, null, distanceColour, MathHelper.ToRadians(90), Vector2.Zero, 1, SpriteEffects.None, 0);
								}
							}
						}
					}
					
					if (levelManager.distancePercentage < 100) {
						// The covered distance is drawn 10 pixels above the top of the fill, so
						// the label climbs with progress; it is dropped at 100.
						distanceCoveredPos = new Vector2(distancePos.X + 75, distanceBlockPosition.Y - 10);
						
						distanceCovered = levelManager.distanceCovered.ToString() + " ft";
						DrawLinedShadowText(spriteBatch, fontSmall, distanceCovered, distanceCoveredPos, Color.White);
					}
				}
			}

			//	SCORE
			scorePos = new Vector2(1152, 72) + new Vector2(-fontSmall.MeasureString(scoreString).X, 10);
			DrawLinedShadowText(spriteBatch, fontSmall, scoreString, scorePos, new Color(230,0,0));
			
			//	Score value
			scoreFigureString = player.score.ToString();
			// Reset every frame. One zero is added for each power of ten from 10 to 100000000 that
			// the score is below, which pads scores under 1000000000 to nine digits: 4520 gets
			// five zeros, giving 000004520, and 0 gets eight.
			zeroScoreString = "";
			if (player.score < 10) {
				zeroScoreString += "0";
			}
			if (player.score < 100) {
				zeroScoreString += "0";
			}
			if (player.score < 1000) {
				zeroScoreString += "0";
			}
			if (player.score < 10000) {
				zeroScoreString += "0";
			}
			if (player.score < 100000) {
				zeroScoreString += "0";
			}
			if (player.score < 1000000) {
				zeroScoreString += "0";
			}
			if (player.score < 10000000) {
				zeroScoreString += "0";
			}
			if (player.score < 100000000) {
				zeroScoreString += "0";
			}
			// The figure is right-aligned to x = 1152, the same edge as the SCORE label, and 20
			// pixels lower; the padding is then drawn in white directly to its left.
			scorePos += new Vector2(fontSmall.MeasureString(scoreString).X - fontLarge.MeasureString(scoreFigureString).X, 20);
			DrawLinedShadowText(spriteBatch, fontLarge, scoreFigureString, scorePos, Color.Yellow);
			scorePos += new Vector2(-fontLarge.MeasureString(zeroScoreString).X, 0);
			DrawLinedShadowText(spriteBatch, fontLarge, zeroScoreString, scorePos, Color.White);
			
			//	RANK
			if (!practiceMode) {
				globalRankString = "GLOBAL RANK";
				// The position is measured from the GLOBAL RANK text before the label may be
				// switched to LOCAL RANK, which happens only outside trial mode when the player
				// cannot play online.
				rankPos = new Vector2(1152, 648) + new Vector2(-fontSmall.MeasureString(globalRankString).X, -80);
				if (!trialMode && !player.canPlayOnline) {
					globalRankString = "LOCAL RANK";
				}
				
				DrawLinedShadowText(spriteBatch, fontSmall, globalRankString, rankPos, new Color(230,0,0));
				
				//	High Score
				if (!trialMode) {
					// Online, a rank is worked out only once the list has more than one score, and
					// a searching message is shown until then; offline it is always worked out.
					// Trial mode shows a not-available message instead.
					if ((player.canPlayOnline && highScoresOnline.playersScores.Count > 1) || !player.canPlayOnline) {
						
						//	Work out rank
						bool newRank;
						
						newRank = false;
						
						if (player.canPlayOnline) {
							// playersScores is read as best first. The rank is stale if the score
							// beats the entry one place above (index rankNo - 2) or falls below
							// the entry at its own place (index rankNo - 1); the bounds keep both
							// indexes inside the list.
							if (totalTime > rankChangeTime + 1.5f) {
								rankNo = Math.Min(rankNo, highScoresOnline.playersScores.Count + 1);
								if (rankNo >= 2 && rankNo <= highScoresOnline.playersScores.Count + 1 && player.score > highScoresOnline.playersScores[rankNo - 2]) {
									newRank = true;
								}
								if (rankNo >= 1 && rankNo <= highScoresOnline.playersScores.Count && player.score < highScoresOnline.playersScores[rankNo - 1]) {
									newRank = true;
								}
							}
							
							if (newRank) {
								rankNo = highScoresOnline.playersScores.Count + 1;
								// Scanning from the end down leaves rankNo at the first place
								// whose score the player beats, or at Count + 1 if there is none.
								// Example: scores 900, 500, 200 and a score of 600 give rank 2.
								// The same pass notes where an entry with the player's name sits.
								for (int c = highScoresOnline.playersScores.Count - 1; c >= 0; c--) {
									if (player.score > highScoresOnline.playersScores[c]) {
										rankNo = c + 1;
									}
									if (player.name == highScoresOnline.playersNames[c]) {
										myScoreExistingPosition = c + 1;
									}
								}
								// Stamping the time starts both the 1.5 wait and the shrinking
								// animation.
								rankChangeTime = totalTime;
							}
						} else {
							if (totalTime > rankChangeTime + 1.5f) {
								rankNo = Math.Min(rankNo, highScoresOffline.playersScores.Count + 1);
								if (rankNo >= 2 && rankNo <= highScoresOffline.playersScores.Count + 1 && player.score > highScoresOffline.playersScores[rankNo - 2]) {
									newRank = true;
								}
								if (rankNo >= 1 && rankNo <= highScoresOffline.playersScores.Count && player.score < highScoresOffline.playersScores[rankNo - 1]) {
									newRank = true;
								}
								
							}
							// Same rescan as the online one, without looking for the player's own
							// entry.
							if (newRank) {
								rankNo = highScoresOffline.playersScores.Count + 1;
								for (int c = highScoresOffline.playersScores.Count - 1; c >= 0; c--) {
									if (player.score > highScoresOffline.playersScores[c]) {
										rankNo = c + 1;
									}
								}
	
								rankChangeTime = totalTime;
							}
						}
						correctedRank = rankNo;
						// When the player's earlier online entry ranks above the current position,
						// that entry is the player's own, so the shown number is one less.
						// Example: own entry at 3 and rankNo 5 show 4.
						if (player.canPlayOnline && myScoreExistsGlobal) {
							if (rankNo <= myScoreExistingPosition) {
								correctedRank = rankNo;
							} else {
								correctedRank = rankNo - 1;
							}
						}
						
						// The total is the list size plus the current run, less one when the
						// player's own online entry is already counted; offline it is the offline
						// list size plus one.
						correctedTotal = highScoresOnline.playersScores.Count + 1;
						if (myScoreExistsGlobal) {
							correctedTotal--;
						}
						if (!player.canPlayOnline) {
							correctedTotal = highScoresOffline.playersScores.Count + 1;
						}
						// Once a finish or fail menu has added the score, the list already holds
						// this run, so the extra place is removed, unless the player's online
						// entry was already subtracted above.
						if (menuStageFinish.scoreAddedLatch || menuStageFail.scoreAddedLatch) {
							if (!player.canPlayOnline || !myScoreExistsGlobal) {
								correctedTotal--;
							}
						}

						// Clamping keeps the rank from going above the total after these
						// corrections.
						correctedRank = Math.Min(correctedRank, correctedTotal);
						
						rankFigureString = correctedRank.ToString();
						// Takes the rank down to its last digit by subtracting powers of ten.
						// Because the test is lastDigit > placeValue, an exact multiple such as 10
						// leaves lastDigit = 10, which then gets "th".
						placeValue = 1000000;
						lastDigit = correctedRank;
						while (placeValue >= 10) {
							while (lastDigit > placeValue) {
								lastDigit -= placeValue;
							}
							placeValue/= 10;
						}
						// 11, 12 and 13, and likewise 111 to 113 and so on, are forced to th.
						// Example: 21 reduces to 1 and gets st, while 112 would reduce to 2 but
						// gets th.
						if (correctedRank % 100 >= 11 && correctedRank % 100 <= 13) {lastDigit = 4;}
						if (lastDigit == 0) {rankFigureString += "th";}
						if (lastDigit == 1) {rankFigureString += "st";}
						if (lastDigit == 2) {rankFigureString += "nd";}
						if (lastDigit == 3) {rankFigureString += "rd";}
						if (lastDigit > 3) {rankFigureString += "th";}
						
						// outOfString is rebuilt first, so the line is measured as it is drawn.
						outOfString = " OUT OF " + correctedTotal.ToString();
						rankPos += new Vector2(fontSmall.MeasureString(globalRankString).X - fontSmall.MeasureString(outOfString).X, 56);
						DrawLinedShadowText(spriteBatch, fontSmall, outOfString, rankPos, Color.White);
						
						// Scale is 3 right after a change and falls as 3 - 2 × elapsed, reaching 1
						// after one unit of totalTime, then stays at 1 until the next change.
						rankScale = Math.Min(3 , Math.Max(1, (1.5f + rankChangeTime - totalTime)*2));
						//	NOTICE: the weird looking numbers scale rankOrigin so that the position remains the same, this is for the 'elegant' change of rank! This is the first time it's been done :D
						rankOrigin = new Vector2((int)(fontLarge.MeasureString(rankFigureString).X/2*((rankScale + 1)/2)), (int)(fontLarge.MeasureString(rankFigureString).Y/2));
						// The figure is right-aligned to the end of the OUT OF text and 33 pixels
						// higher. Adding rankOrigin back cancels the origin used for scaling, so
						// at scale 1 the figure lands where an unscaled draw would.
						rankPos += new Vector2(fontSmall.MeasureString(outOfString).X - fontLarge.MeasureString(rankFigureString).X, -33) + rankOrigin;
						//	Note: The following circus, ensures a 'shadow' using a combination of blacks and higher alphaed grey with manual offset
						spriteBatch.DrawString(fontLarge, rankFigureString, new Vector2(rankPos.X + 1, rankPos.Y + 1), new Color(50,50,50,200), 0, rankOrigin, rankScale, SpriteEffects.None, 0);
						spriteBatch.DrawString(fontLarge, rankFigureString, new Vector2(rankPos.X + 3, rankPos.Y + 3), new Color(50,50,50,200), 0, rankOrigin, rankScale, SpriteEffects.None, 0);
						spriteBatch.DrawString(fontLarge, rankFigureString, new Vector2(rankPos.X - 1, rankPos.Y), Color.Black, 0, rankOrigin, rankScale, SpriteEffects.None, 0);
						spriteBatch.DrawString(fontLarge, rankFigureString, new Vector2(rankPos.X, rankPos.Y - 1), Color.Black, 0, rankOrigin, rankScale, SpriteEffects.None, 0);
						spriteBatch.DrawString(fontLarge, rankFigureString, new Vector2(rankPos.X, rankPos.Y + 1), Color.Black, 0, rankOrigin, rankScale, SpriteEffects.None, 0);
						spriteBatch.DrawString(fontLarge, rankFigureString, new Vector2(rankPos.X + 1, rankPos.Y), Color.Black, 0, rankOrigin, rankScale, SpriteEffects.None, 0);
						spriteBatch.DrawString(fontLarge, rankFigureString, new Vector2(rankPos.X, rankPos.Y), Color.Yellow, 0, rankOrigin, rankScale, SpriteEffects.None, 0);
					} else {
						// The two message lines are right-aligned under the label, the first 24
						// pixels down and the second 27 pixels below it.
						rankPos += new Vector2(fontSmall.MeasureString(globalRankString).X - fontRegular.MeasureString(download1).X, 24);
						DrawLinedShadowText(spriteBatch, fontRegular, download1, rankPos, Color.White);
						
						rankPos += new Vector2(fontRegular.MeasureString(download1).X - fontRegular.MeasureString(download2).X, 27);
						DrawLinedShadowText(spriteBatch, fontRegular, download2, rankPos, Color.White);
					}
				} else {
					rankPos += new Vector2(fontSmall.MeasureString(globalRankString).X - fontRegular.MeasureString(trial1).X, 24);
					DrawLinedShadowText(spriteBatch, fontRegular, trial1, rankPos, Color.Yellow);
					
					rankPos += new Vector2(fontRegular.MeasureString(trial1).X - fontRegular.MeasureString(trial2).X, 27);
					DrawLinedShadowText(spriteBatch, fontRegular, trial2, rankPos, Color.Yellow);
				}
			}
		}
		
		/// <summary>
		/// Draws text with a shadow: two translucent grey copies offset down and right by 1 and 3
		/// pixels, four black copies shifted one pixel in each direction as an outline, then the
		/// text in color on top. The order matters, since each draw covers the ones before it.
		/// </summary>
		public void DrawLinedShadowText(SpriteBatch spriteBatch, SpriteFont font, string output, Vector2 position, Color color) {
			//	Note: The following circus, ensures a 'shadow' using a combination of blacks and higher alphaed grey with manual offset
			spriteBatch.DrawString(font, output, new Vector2(position.X + 1, position.Y + 1), new Color(50,50,50,200));
			spriteBatch.DrawString(font, output, new Vector2(position.X + 3, position.Y + 3), new Color(50,50,50,200));
			spriteBatch.DrawString(font, output, new Vector2(position.X - 1, position.Y), Color.Black);
			spriteBatch.DrawString(font, output, new Vector2(position.X, position.Y - 1), Color.Black);
			spriteBatch.DrawString(font, output, new Vector2(position.X, position.Y + 1), Color.Black);
			spriteBatch.DrawString(font, output, new Vector2(position.X + 1, position.Y), Color.Black);
			spriteBatch.DrawString(font, output, position, color);
		}
	}
}
