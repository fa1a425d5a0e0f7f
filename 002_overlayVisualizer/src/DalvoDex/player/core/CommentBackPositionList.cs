/*
 * Chooses a vertical row for each scrolling comment on a screen band and keeps a list of the
 * rectangles that earlier comments occupy, so new comments can avoid them. CommentBackPosition
 * holds one rectangle: a vertical span, a horizontal span that moves left at its own velocity, and
 * a running collision total. CommentBackPositionList.setCommentHeightPos scores candidate rows
 * against the stored rectangles, using a predicted future overlap and the present overlap, and
 * writes the chosen top back into the comment. addCommentPosition records a rectangle built from
 * the comment's top and left as they stand at that moment. move shifts every rectangle left by
 * elapsed time and drops those that have left the screen or are about to.
 */
using System;
using System.Windows.Forms;


namespace DalvoDex.player.core {
    /// <summary>
    /// One occupied screen rectangle: Top and Bottom bound it vertically, and First and Position
    /// are its left and right edges, which move left by Velocity pixels per second.
    /// </summary>
    public class CommentBackPosition {

        #region プロパティ

        public int Top { get; set; }
        public int Bottom { get; set; }
        /// <summary>
        /// First and Position are horizontal pixel coordinates that move toward 0 as move runs; a
        /// rectangle is removed once Position drops below 0.
        /// </summary>
        public int First { get; set; }
        public int Position { get; set; }
        public double Velocity { get; set; }

        #region コメントの被り

        /// <summary>
        /// Running total of predicted overlap area that addCommentPosition2 adds to both rectangles
        /// of an overlapping pair; while it is non-zero, move keeps the rectangle until its right
        /// edge passes 0.
        /// </summary>
        private double m_collision;
       public double collision { get { return m_collision; } set { m_collision = value; }}

        #endregion

        #region コメントへの参照

        private nicoComment mcomment;
        public nicoComment comment{get { return mcomment; }set { mcomment = value; }}

        #endregion
        #endregion
        public CommentBackPosition() {
            First = 0;
            Position = 0;
            Top = 0;
            Bottom = 0;
            Velocity = 0;
            collision=0;
            comment = null;
        }

        /// <summary>
        /// Width times height, multiplied as ints and then widened, so a 100 by 20 box gives 2000;
        /// setCommentHeightPos divides by this value and also adds it to its score.
        /// </summary>
        public double area() {
            return (Position - First) * (Bottom - Top);
        }
    }

    /// <summary>
    /// Band of the screen from Top to Bottom in which comments are stacked, with the list of
    /// rectangles that are still occupied.
    /// </summary>
    public class CommentBackPositionList {
        #region プロパティ



        /// <summary>
        /// Rectangles that are still on screen; addCommentPosition2 inserts each new one at an
        /// index chosen from its Top and First, and move removes entries in place.
        /// </summary>
        private System.Collections.Generic.List<CommentBackPosition> m_comBackPosList;
        public System.Collections.Generic.List<CommentBackPosition> BackPositions {
            get { return m_comBackPosList; }
            private set { m_comBackPosList = value; }
        }

        #region	MaxCommentBottom
        /// <summary>
        /// Bottom edge of the most recently placed comment, measured from Top rather than in
        /// absolute pixels; the next setCommentHeightPos scan begins 5 pixels below it.
        /// </summary>
        private int m_MaxCommentBottom;
		public int MaxCommentBottom 
		{
			get {return m_MaxCommentBottom;}
			set {m_MaxCommentBottom = value;}
		}
        #endregion

        #region Bottom
        private int m_Bottom;
        public int Bottom {
            get { return m_Bottom; }
            set { m_Bottom = value; }
        }
        #endregion
        #region Top
        private int m_Top;
        public int Top {
            get { return m_Top; }
            set { m_Top = value; }
        }
        #endregion
        #region Width
        private int m_width;
        public int Width {
            get { return m_width; }
            set { m_width = value; }
        }
        #endregion

        # region duplicateCount
        /// <summary>
        /// Raised by 2 each time no free row is found and lowered by 1 on each success; while it is
        /// above zero, the first scan moves in half steps so that it tests rows between the regular
        /// ones.
        /// </summary>
        private int m_duplicateCount;
        public int duplicateCount {
            get { return m_duplicateCount; }
            set { m_duplicateCount = value; }
        }
        #endregion
        
        
        #endregion


        /// <summary>
        /// Starts with no occupied rectangles, and with the next scan beginning at the top of the
        /// band.
        /// </summary>
        public CommentBackPositionList(int width,int top,int bottom) {
            BackPositions = new System.Collections.Generic.List<CommentBackPosition>();
            MaxCommentBottom = 0; 
            Top=top;
            Bottom = bottom;
            Width = width;
            duplicateCount = 0;
        }

        /// <summary>
        /// Picks com.top by scanning rows downward from just below the last placed comment to the
        /// band bottom, then from the band top back to that start. The first row whose score is 0
        /// is taken and true is returned. Otherwise the lowest-scoring row is used and false is
        /// returned. Only com.top and the counters change; the comment's rectangle is not added to
        /// BackPositions here.
        /// </summary>
        public bool setCommentHeightPos(nicoComment com, double velocity) {
            bool result = true;
            int hitTop=-1;
            int bestTop=-1;
            double hitPoint=-1;
            CommentBackPosition comBack = createCommentBackPosition(com, velocity);
            // The candidate box keeps com's left and width from createCommentBackPosition, and
            // only its vertical span is moved through the band.
            comBack.Top = Top + MaxCommentBottom + 5;
            comBack.Bottom = comBack.Top + com.height;
            int beginPoint = comBack.Top;
            // Holds the size of the previous half step, so that two consecutive steps add up to
            // exactly height + 5; for a height of 20, the steps are 12 and then 13.
            int topSetPower = 0;//前後１ずつのコメントを入れる場所を調整するために使用
            // A candidate is only tried while it ends above the band bottom, so a comment taller
            // than the band skips both loops and leaves bestTop at -1.
            while(comBack.Bottom<Bottom) {
                bool isHit = true;
                double pointNum = 0;
                for (int j = 0;j <= BackPositions.Count - 1;j++) {
                    CommentBackPosition backPosition =(CommentBackPosition)BackPositions[j];
                    // Only rectangles that share rows with the candidate can add to its score;
                    // touching edges count as shared rows.
                    if (checkVerticalPosition(comBack, backPosition)) {
                        double collision = checkCollision(comBack, backPosition);
                        //当たり判定がぶつかったら
                        if (collision > 0) {
                            // Score for a predicted overlap. With collision 500, an existing area
                            // of 2000 and a stored collision of 0, it adds 50000 + 2500 + 0 + 2000
                            // = 54500. Larger overlaps, overlaps covering more of a small box, and
                            // already crowded boxes all cost more.
                            pointNum += collision * 100 + 10000 * collision / (double)backPosition.area() + backPosition.collision * 10 + backPosition.area();
                        }
                        else {
                            // When no future overlap is predicted, the overlap that exists at this
                            // moment is scored the same way, so a box that is still sitting on the
                            // row also counts.
                            int now_collision = currentCollision(comBack, backPosition);
                            if (now_collision > 0) {
                                pointNum += now_collision*100 + 10000 * now_collision / (double)backPosition.area()+backPosition.collision*10+backPosition.area();
                            }
                        }
                    }
                }
                // A positive score rules the row out as free, but the row is kept as a fallback if
                // it is the cheapest seen so far; -1 marks that no score has been recorded yet.
                if (pointNum>0) {
                    if (hitPoint > pointNum || hitPoint==-1) {
                        hitPoint = pointNum;
                        bestTop = comBack.Top;
                    }
                    isHit = false;
                }
                // A score of exactly 0 means nothing overlaps, so the scan stops at the first free
                // row.
                if (isHit) {
                    hitTop = comBack.Top;
                    break;
                }
                if (duplicateCount > 0) {
                    if (topSetPower == 0) {
                        topSetPower = (com.height + 5) / 2;
                        comBack.Top += topSetPower;
                    }
                    else {
                        topSetPower = ((com.height + 5) - topSetPower);
                        comBack.Top += topSetPower;
                        topSetPower = 0;
                    }
                }
                else {
                    // With no recent failures, the candidate moves a whole comment height plus a 5
                    // pixel gap, so the rows it tests do not overlap.
                    comBack.Top += com.height + 5;
                }
                comBack.Bottom = comBack.Top + com.height;
            }
            // Second pass from the band top, which stops before beginPoint so the rows below it
            // are not scanned again. It always uses half steps, and hitPoint and bestTop carry
            // over so the cheapest row from both passes wins.
            if (hitTop == -1) {             
                comBack.Top = Top + 5;
                comBack.Bottom = comBack.Top + com.height;
                topSetPower = 0;
                while (comBack.Top<beginPoint&&comBack.Bottom<Bottom) {
                    bool isHit = true;
                    double pointNum = 0;
                    for (int j = 0; j <= BackPositions.Count - 1; j++) {
                        CommentBackPosition backPosition = (CommentBackPosition)BackPositions[j];
                        if (checkVerticalPosition(comBack, backPosition)) {
                            double collision = checkCollision(comBack, backPosition);
                            //当たり判定がぶつかったら
                            if (collision > 0) {
                                pointNum += collision * 100 + 10000 * collision / (double)backPosition.area()+backPosition.collision*10+ backPosition.area();
                            }
                            else {
                                int now_collision = currentCollision(comBack, backPosition);
                                if (now_collision > 0) {
                                    pointNum += now_collision * 100 + 10000 * now_collision / (double)backPosition.area()+backPosition.collision*10+ backPosition.area();
                                }
                            }
                        }
                    }
                    if (pointNum>0) {
                        if (hitPoint > pointNum || hitPoint == -1) {
                            hitPoint = pointNum;
                            bestTop = comBack.Top;
                        }
                        isHit = false;
                    }
                    if (isHit) {
                        hitTop = comBack.Top;
                        break;
                    }
                    if (topSetPower == 0) {
                        topSetPower = (com.height+5) / 2;
                        comBack.Top += topSetPower;
                    }
                    else {
                        topSetPower = ((com.height + 5) - topSetPower);
                        comBack.Top += topSetPower;
                        topSetPower = 0;
                    }
                    comBack.Bottom = comBack.Top + com.height;
                }
            }
            // No free row was found. The best-scoring row is used if any row was scored; otherwise
            // the comment goes below the last one and wraps to the band top if it would pass
            // Bottom.
            if (hitTop==-1) {
                if (bestTop==-1) {
                    // In this branch MaxCommentBottom changes only when the comment wraps, so a
                    // non-wrapping fallback leaves the next scan's start where it was.
                    com.top = Top + MaxCommentBottom + 5;
                    if (com.top + com.height > Bottom) {
                        com.top = Top + 5;
                        MaxCommentBottom = com.top + com.height - Top;
                        System.Console.WriteLine("PatternA, Top:"+com.top);
                    }
                }
                else {
                    com.top = bestTop;
                    MaxCommentBottom = com.top + com.height - Top;
                }
                // A failure raises the counter by 2 and a success lowers it by 1, so finer
                // half-step scanning stays on for a few placements after rows have run out.
                duplicateCount += 2;
                result = false;
            }
            else {
                com.top = hitTop;
                // The next call starts scanning 5 pixels below this comment; the value is stored
                // relative to Top.
                MaxCommentBottom = com.top + com.height - Top;
                duplicateCount--;
            }
            // Wraps the relative bottom when it reaches the absolute Bottom, so the next scan does
            // not start below the band.
            if (MaxCommentBottom >= Bottom) {
                MaxCommentBottom -= Bottom;
            }
            return result;
        }

        /// <summary>
        /// Area of the rectangle where the two boxes overlap right now. Example: a new box at x
        /// 100–200 and y 10–30, and an existing box at x 150–300 and y 20–40, give
        /// (200−150)×(30−20) = 500.
        /// </summary>
        private int currentCollision(CommentBackPosition comBack, CommentBackPosition backPosition) {
            bool result = true;
             int first = backPosition.First;
            int pos = backPosition.Position;
            int top = backPosition.Top;
            int bottom = backPosition.Bottom;
            if (comBack.First > backPosition.First) {
                first = comBack.First;
            }
            if (comBack.Position < backPosition.Position) {
                pos = comBack.Position;
            }
            if (comBack.Top > backPosition.Top) {
                top= comBack.Top;
            }
            if (comBack.Bottom < backPosition.Bottom) {
                bottom= comBack.Bottom;
            }
            // The boxes are apart horizontally; edges that only touch still count as overlapping
            // and give a width of 0.
            if (comBack.First > backPosition.Position) {
                result = false;
            }
            if (comBack.Position < backPosition.First) {
                result = false;
            }
            // A negative product, for example from vertical spans that do not meet, is clamped to
            // 0 so that it cannot lower the caller's score.
            int now_collision = 0;
            if (result) {
                now_collision = (pos - first) * (bottom - top);
                if (now_collision < 0) {
                    now_collision = 0;
                }
            }
            return now_collision;

        }
        /// <summary>
        /// Predicts how much two boxes moving left at their own speeds will overlap. It finds when
        /// their edges meet, measures the shared horizontal width at that moment, and multiplies it
        /// by their present vertical overlap.
        /// </summary>
        private double checkCollision(CommentBackPosition comBack, CommentBackPosition backPosition) {
            double collision=0;
            double bac_first = 0;
            double bac_pos = 0;
            double com_pos=0;
            // Seconds until each edge reaches x = 0: the new box's left edge, and the existing
            // box's left and right edges.
            double com_fst_time = comBack.First / comBack.Velocity;
            double bac_first_time = backPosition.First / backPosition.Velocity;
            double bac_pos_time = backPosition.Position / backPosition.Velocity;
            double hit_first_time=-1;
            double hit_pos_time=-1;
            // If the new box's left edge reaches 0 only after the existing box has fully left, the
            // boxes are never measured as overlapping, and the width stays 0.
            if (com_fst_time < bac_pos_time) {
                if (comBack.Velocity != backPosition.Velocity) {
                    // Time at which the left edges meet, from First_c − v_c·t = First_b − v_b·t.
                    // For example, lefts at 800 and 500 with speeds 300 and 200 give t = 300/100 =
                    // 3 seconds.
                    hit_first_time = (double)(comBack.First - backPosition.First) / (comBack.Velocity - backPosition.Velocity);
                    // Time at which the new left edge reaches the existing right edge, solved the
                    // same way.
                    hit_pos_time = (double)(comBack.First - backPosition.Position) / (comBack.Velocity - backPosition.Velocity);
                }
                else if ((comBack.First >= backPosition.First && comBack.First <= backPosition.Position) || (comBack.Position >= backPosition.First && comBack.Position <= backPosition.Position)) {
                    hit_first_time = 0;
                    hit_pos_time = 0;
                }
                // If the left edges meet before the existing left edge leaves the screen, the
                // overlap runs from that shared left coordinate to the nearer of the two right
                // edges at that moment.
                if (hit_first_time >= 0) {
                    if (hit_first_time <= bac_first_time) {
                        bac_first = comBack.First - comBack.Velocity * hit_first_time;
                        bac_pos = backPosition.Position - backPosition.Velocity * hit_first_time;
                        com_pos = comBack.Position - comBack.Velocity * hit_first_time;
                        if (com_pos < bac_pos) {
                            bac_pos = com_pos;
                        }
                    }
                    else if (hit_pos_time >= 0 && hit_pos_time <= com_fst_time) {
                        bac_first = 0;
                        bac_pos = backPosition.Position - backPosition.Velocity * com_fst_time;
                        com_pos = comBack.Position - comBack.Velocity * com_fst_time;
                        if (com_pos < bac_pos) {
                            bac_pos = com_pos;
                        }
                    }
                    else {
                        bac_first = 0;
                        bac_pos = 0;
                    }
                }
                else {
                    // Otherwise the overlap is measured at the moment the new left edge reaches 0,
                    // provided the new left edge has caught the existing right edge by then; if it
                    // has not, the width is 0.
                    if (hit_pos_time >= 0 && hit_pos_time <= com_fst_time) {
                        bac_first = 0;
                        bac_pos = backPosition.Position - backPosition.Velocity * com_fst_time;
                        com_pos = comBack.Position - comBack.Velocity * com_fst_time;
                        if (com_pos < bac_pos) {
                            bac_pos = com_pos;
                        }
                    }
                    else {
                        bac_first = 0;
                        bac_pos = 0;
                    }
                }
            }
            // The vertical overlap uses the present spans and is not clamped, so a caller filters
            // the result with checkVerticalPosition and a > 0 test.
            int bac_top = backPosition.Top;
            if (comBack.Top > backPosition.Top) {
                bac_top = comBack.Top;
            }
            int bac_bottom = backPosition.Bottom;
            if (comBack.Bottom < backPosition.Bottom) {
                bac_bottom = comBack.Bottom;
            }
            collision = (bac_pos - bac_first) * (bac_bottom - bac_top);
            return collision;

        }

        //重なりチェックをする前に、縦方向に当たっているかどうかチェックする
        private bool checkVerticalPosition(CommentBackPosition comBack, CommentBackPosition backPosition) {
            // True when the closed spans [Top, Bottom] intersect. The first two tests cover a new
            // edge lying inside the existing span, and the third covers the new span enclosing the
            // existing one.
            bool result = false;
            if (comBack.Top >= backPosition.Top && comBack.Top <= backPosition.Bottom) {
                result = true;
            }
            if (comBack.Bottom >= backPosition.Top && comBack.Bottom <= backPosition.Bottom) {
                result = true;
            }
            if (comBack.Top <= backPosition.Top && comBack.Bottom >= backPosition.Bottom) {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Records the rectangle built from com.top and com.left as they are when this is called,
        /// so a top chosen by setCommentHeightPos must already be in com to be reflected.
        /// </summary>
        public void addCommentPosition(nicoComment com, double velocity) {
            CommentBackPosition comBack = createCommentBackPosition(com, velocity);
            addCommentPosition2(com, comBack);
            
        }
        /// <summary>
        /// Builds a box from the comment's current pixel geometry; its collision total starts at 0.
        /// </summary>
        private CommentBackPosition createCommentBackPosition(nicoComment com, double velocity) {
             return new CommentBackPosition() {
                Velocity = velocity,
                Top = com.top,
                Bottom = com.top + com.height,
                First = com.left,
                Position = com.left + com.width,
                comment = com
            };
        }

        /// <summary>
        /// Inserts comBack by splitting rectangles along shared rows. Rows that fall only in the
        /// existing box stay as separate entries, the shared band takes on comBack's horizontal
        /// span and speed, and rows that fall only in comBack are placed recursively after it.
        /// Example: existing rows 10–50 and new rows 30–70 give existing rows 10–29, shared rows
        /// 30–50 with the new span, and new rows 51–70 recursed.
        /// </summary>
        private void addCommentPosition(int startIndex, nicoComment com, CommentBackPosition comBack) {
            int hitIndex = -1;
            CommentBackPosition comPosInfo = null;
            CommentBackPosition comPosInfo2 = null;
            CommentBackPosition comPosInfo3 = null;
            CommentBackPosition tempinfo = null;
            int i;
            CommentBackPosition backPosition;
            // Only the first vertically overlapping entry at or after startIndex is handled in
            // each call; the leftover pieces are handled in the recursive calls.
            for (i = startIndex; i < BackPositions.Count; i++) {
                backPosition  = (CommentBackPosition )BackPositions[i];
                if (checkVerticalPosition(comBack, backPosition)) {
                     hitIndex = i;
                     break;
                }
             }
            // Rows that no entry uses are simply appended.
            if (hitIndex == -1) {
                BackPositions.Add(comBack);
             }
            else {
                CommentBackPosition tempBackPosition = (CommentBackPosition)BackPositions[hitIndex];
               int top = tempBackPosition.Top;
               int bottom = tempBackPosition.Bottom;
               double collision = checkCollision(comBack, tempBackPosition);
                // When the boxes are predicted to collide, they are kept as two entries, with
                // comBack placed directly after the one it hits.
                if (collision > 0) {
                    if (hitIndex + 1 < BackPositions.Count) {
                        BackPositions.Insert(hitIndex + 1, comBack);
                    }
                    else {
                        BackPositions.Add(comBack);
                    }
               }
               else {
                    // The split pieces use inclusive rows, so a piece above ends at Top − 1 and a
                    // piece below starts at Bottom + 1, and no row belongs to two pieces.
                    if (comBack.Top < tempBackPosition.Top) {
                        comPosInfo = new CommentBackPosition();
                        comPosInfo.Top = comBack.Top;
                        comPosInfo.Bottom = tempBackPosition.Top - 1;
                        comPosInfo.Velocity = comBack.Velocity;
                        comPosInfo.First = comBack.First;
                        comPosInfo.Position = comBack.Position;
                    }
                    else if (comBack.Top > tempBackPosition.Top) {
                        comPosInfo3 = new CommentBackPosition();
                        comPosInfo3.Top = tempBackPosition.Top;
                        comPosInfo3.Bottom = comBack.Top - 1;
                        comPosInfo3.Position = tempBackPosition.Position;
                        comPosInfo3.First = tempBackPosition.First;
                        comPosInfo3.Velocity = tempBackPosition.Velocity;
                        top = comBack.Top;
                    }
                    if (comBack.Bottom > tempBackPosition.Bottom) {
                        comPosInfo2 = new CommentBackPosition();
                        comPosInfo2.Top = tempBackPosition.Bottom + 1;
                        comPosInfo2.Bottom = comBack.Bottom;

                        comPosInfo2.Velocity = comBack.Velocity;
                        comPosInfo2.First = comBack.First;
                        comPosInfo2.Position = comBack.Position;
                    }
                    else if (comBack.Bottom < tempBackPosition.Bottom) {
                        tempinfo = new CommentBackPosition();
                        tempinfo.Top = comBack.Bottom + 1;
                        tempinfo.Bottom = tempBackPosition.Bottom;
                        tempinfo.First = tempBackPosition.First;
                        tempinfo.Position = tempBackPosition.Position;
                        tempinfo.Velocity = tempBackPosition.Velocity;
                        bottom = comBack.Bottom;
                    }

                    // The existing box's upper piece goes before it, which moves the entry being
                    // rewritten down by one index.
                    if (comPosInfo3 != null) {
                        BackPositions.Insert(hitIndex, comPosInfo3);
                        hitIndex += 1;
                    }
                    // The existing box's lower piece goes right after the rewritten entry, which
                    // is why the recursive calls below then start at hitIndex + 2.
                    if (tempinfo != null) {
                        if (hitIndex + 1 < BackPositions.Count) {
                            BackPositions.Insert(hitIndex + 1, tempinfo);
                        }
                        else {
                            BackPositions.Add(tempinfo);
                        }
                    }
                    // The shared band is the span from the larger top to the smaller bottom; if it
                    // is empty, the entry is left as it was.
                    if (top <= bottom) {
                        tempBackPosition.Top = top;
                        tempBackPosition.Bottom = bottom;
                        tempBackPosition.Velocity = comBack.Velocity;
                        tempBackPosition.First = comBack.First;
                        tempBackPosition.Position = comBack.Position;
                        BackPositions[hitIndex] = tempBackPosition;
                    }
                    // Pieces of comBack that lie outside the existing box are placed by recursion,
                    // starting after the entries just written so that they are not compared with
                    // them again.
                    if (comPosInfo != null) {
                        if (tempinfo != null) {
                            addCommentPosition(hitIndex + 2, com, comPosInfo);
                        }
                        else {
                            addCommentPosition(hitIndex + 1, com, comPosInfo);
                        }
                    }
                    if (comPosInfo2 != null) {
                        if (tempinfo != null) {
                            addCommentPosition(hitIndex + 2, com, comPosInfo2);
                        }
                        else {
                            addCommentPosition(hitIndex + 1, com, comPosInfo2);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Inserts comBack before the first entry with a smaller Top, or with the same Top and a
        /// smaller First. The scan ends at the first vertically overlapping entry, and that
        /// overlap's predicted collision is added to both boxes' collision totals. If no insertion
        /// index was found before the scan ended, the box is appended.
        /// </summary>
        private void addCommentPosition2(nicoComment com, CommentBackPosition comBack) {
            int hitIndex = -1;
            for (int i = 0; i < BackPositions.Count; i++) {
                CommentBackPosition backPosition = (CommentBackPosition)BackPositions[i];
                if (comBack.Top == backPosition.Top) {
                    if (comBack.First > backPosition.First) {
                        if (hitIndex == -1) {
                            hitIndex = i;
                        }
                    }
                }
                else if (comBack.Top > backPosition.Top) {
                    if (hitIndex == -1) {
                        hitIndex = i;
                    }
                }
                // Only the first vertically overlapping entry is checked, so overlaps with later
                // entries do not add to either collision total.
                if (checkVerticalPosition(comBack,backPosition)) {
                    double collision = checkCollision(comBack, backPosition);
                    if (collision > 0) {
                        comBack.collision += collision;
                        backPosition.collision += collision;
                    }
                    break;
                }
            }
            if (hitIndex < 0) {
                BackPositions.Add(comBack);
            }
            else {
                BackPositions.Insert(hitIndex, comBack);
            }
        }

        /// <summary>
        /// Slides every rectangle left by Velocity × dSec pixels, truncated to an int. For example,
        /// a speed of 200 and a dSec of 0.016 give 3.2, so the box moves 3 pixels and the 0.2 is
        /// dropped on that call.
        /// </summary>
        public void move(double dSec) {

            for (int i = 0; i < BackPositions.Count; i++) {
                CommentBackPosition backPosition = BackPositions[i];
                int gosa = (int)(backPosition.Velocity * dSec);
                backPosition.First -= gosa;
                backPosition.Position -= gosa;
                // After Remove, i is decremented so that the entry that slid into this index is
                // not skipped.
                if (backPosition.Position < 0) {
                    BackPositions.Remove(backPosition);
                    i--;
                }
                else {
                    // A rectangle with no recorded collisions is also dropped once its right edge
                    // is less than a second from 0 or lies within the left fifth of Width, for
                    // example at x ≤ 256 when Width is 1280; Width / 5 is integer division.
                    if (((backPosition.Position / backPosition.Velocity) < 1 || backPosition.Position <= Width / 5) && backPosition.collision == 0) {
                        BackPositions.Remove(backPosition);
                        i--;
                    }
                }
            }
        }
        /// <summary>
        /// Writes one rectangle's fields to the console on one line, prefixed by the Mode label.
        /// </summary>
        private void TestConsole(CommentBackPosition comBack,string Mode) {
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            stb.Append(Mode).Append(".Top=").Append(comBack.Top);
            stb.Append(",Bottom=").Append(comBack.Bottom);
            stb.Append(",First=").Append(comBack.First);
            stb.Append(",Position=").Append(comBack.Position);
            stb.Append(",Velocity=").Append(comBack.Velocity);
            stb.Append(",Collision=").Append(comBack.collision);
            System.Console.WriteLine(stb.ToString());
        }
    }
}
