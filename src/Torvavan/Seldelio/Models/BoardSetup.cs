/*
 * Describes a puzzle board: its size, a PieceType for each cell, and its scramble, tutorial, par,
 * zoom and widget settings. CountPieces derives the Axes and Pieces totals and, in some cases, a
 * default scramble count. ToJSON writes JSON text by hand, stamped with the current version and
 * listing only non-empty cells. FromJSON parses such text with SimpleJSON and starts from
 * constructor defaults. It then reads each group of fields only when the stored version is new
 * enough, after Upgrade methods set values for fields older files lack.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using Torvavan.Hex;
using SimpleJSON;

namespace Torvavan.Seldelio.Models
{
    [System.Serializable]
    public class BoardSetup
    {
        /// <summary>
        /// SCRAMBLES_PER_AXIS is the per-axis multiplier the constructor and UpgradeFrom2to3
        /// assign. CURRENT_VERSION is what ToJSON writes, whatever the Version field holds.
        /// </summary>
        const int SCRAMBLES_PER_AXIS = 5;
        const int CURRENT_VERSION = 6;

        /// <summary>
        /// FromJSON lowers Version to the file's version for versions 2 to 5. Any other stored
        /// value leaves it at CURRENT_VERSION, so every field is read.
        /// </summary>
        public int Version = CURRENT_VERSION;
        public string Name { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float SizeRatio { get; set; }
        public int ScrambleMoves { get; set; }
        public int Axes { get; set; }
        public int Pieces { get; set; }
        public bool HasTopRow { get; set; }
        public bool HasBottomRow { get; set; }
        public bool HasPreTutorial { get; set; }
        public bool HasTutorial { get; set; }
        public bool HasPostTutorial { get; set; }
        public XY TutorialBoardAnchor { get; set; }
        public XY TutorialAnchorOffset { get; set; }
        public int ScramblesPerAxis { get; set; }
        public XY[] LockedAxes { get; set; }
        public float MinimumScrambleRatio { get; set; }
        public XY[] ScramblingRules { get; set; }
        public int TimePar { get; set; }
        public int MovesPar { get; set; }
        public bool Orientation { get; set; }
        public bool DisableZoom { get; set; }
        public float CustomScale { get; set; }
        public string Composition { get; set; }
        public bool DisablePreStars { get; set; }
        public bool DisableZenWidget { get; set; }
        public bool DisableQuickWidget { get; set; }
        public bool DisableSmartWidget { get; set; }

        /// <summary>
        /// PieceList is indexed [x, y] with x below Width and y below Height. A cell holding _None
        /// is empty.
        /// </summary>
        public PieceType[,] PieceList;

        /// <summary>
        /// PieceList is allocated at the requested size, with every cell at PieceType's default
        /// value. Name, Axes, Pieces, HasTopRow and HasBottomRow are not assigned here. Composition
        /// starts as "default".
        /// </summary>
        public BoardSetup(int width = 5, int height = 5, float sizeRatio = 1.0f, int scrambleMoves = 0)
        {
            this.Width = width;
            this.Height = height;
            this.PieceList = new PieceType[Width, Height];
            this.SizeRatio = sizeRatio;
            this.ScrambleMoves = scrambleMoves;
            this.HasPreTutorial = false;
            this.HasTutorial = false;
            this.HasPostTutorial = false;
            this.TutorialBoardAnchor = new XY(0, 0);
            this.TutorialAnchorOffset = new XY(0, 0);
            this.ScramblesPerAxis = SCRAMBLES_PER_AXIS;
            this.LockedAxes = null;
            this.MinimumScrambleRatio = 0.0f;
            this.ScramblingRules = null;
            this.TimePar = 0;
            this.MovesPar = 0;
            this.Orientation = false; //Horizontal
            this.DisableZoom = false;
            this.CustomScale = 1.0f;
            this.Composition = "default";
            this.DisablePreStars = false;
            this.DisableZenWidget = false;
            this.DisableQuickWidget = false;
            this.DisableSmartWidget = false;
        }

        /// <summary>
        /// A cell with the _Axis flag set counts as an axis, and any other non-None cell counts as a
        /// piece.
        /// </summary>
        public void CountPieces()
        {
            // Both totals are reset first, so calling this again recounts instead of adding to old
            // totals.
            this.Pieces = 0;
            this.Axes = 0;
            for (int y = 0; y < Height; ++y)
            {
                for (int x = 0; x < Width; ++x)
                {
                    if (PieceList[x, y] != PieceType._None)
                    {
                        if ((PieceList[x, y] & PieceType._Axis) > 0)
                        {
                            ++this.Axes;
                        }
                        else
                        {
                            ++this.Pieces;
                        }
                    }
                }
            }
            // A default scramble count is derived only when none is set and no ScramblingRules
            // exist. For example, 3 axes with ScramblesPerAxis 5 give 15. A positive ScrambleMoves
            // is kept as it is.
            if (this.ScrambleMoves <= 0 && this.ScramblingRules == null)
            {
                this.ScrambleMoves = this.Axes * this.ScramblesPerAxis;
            }
        }

        public string ToJSON()
        {
            // Each non-empty cell becomes an "x, y, value" triple. The scan runs y in the outer
            // loop, so the triples come out row by row.
            List<string> pieceListList = new List<string>();
            for (int y = 0; y < Height; ++y)
            {
                for (int x = 0; x < Width; ++x)
                {
                    if (PieceList[x, y] != PieceType._None)
                    {
                        pieceListList.Add(string.Format("{0}, {1}, {2}", x, y, (int)PieceList[x, y]));
                    }
                }
            }
            // LockedAxes and ScramblingRules are written as "[]" when null or empty. Otherwise
            // they become nested X, Y pairs; for example, (1,2) and (3,4) become two inner arrays
            // [1, 2] and [3, 4].
            string lockedAxesList = "[]";
            if (this.LockedAxes != null && this.LockedAxes.Length > 0)
            {
                List<string> axesList = new List<string>();
                foreach (XY axis in this.LockedAxes)
                {
                    axesList.Add(string.Format("{0}, {1}", axis.X, axis.Y));
                }
                lockedAxesList = string.Format("[\n\t\t[{0}]\n\t]", string.Join("],\n\t\t[", axesList.ToArray()));
            }
            string scramblingRules = "[]";
            if (this.ScramblingRules != null && this.ScramblingRules.Length > 0)
            {
                List<string> rulesList = new List<string>();
                foreach (XY axis in this.ScramblingRules)
                {
                    rulesList.Add(string.Format("{0}, {1}", axis.X, axis.Y));
                }
                scramblingRules = string.Format("[\n\t\t[{0}]\n\t]", string.Join("],\n\t\t[", rulesList.ToArray()));
            }
            // The three float fields use InvariantCulture, so they always use a point as the
            // decimal separator. All other values use string.Format's default formatting.
            List<string> formatItems = new List<string>
            {
                string.Format("\"Name\": \"{0}\"", Name),
                string.Format("\"Version\": {0}", CURRENT_VERSION),
                string.Format("\"Width\": {0}", Width),
                string.Format("\"Height\": {0}", Height),
                string.Format(CultureInfo.InvariantCulture, "\"SizeRatio\": {0}", SizeRatio),
                string.Format("\"ScrambleMoves\": {0}", ScrambleMoves),
                string.Format("\"Axes\": {0}", Axes),
                string.Format("\"Pieces\": {0}", Pieces),
                string.Format("\"HasTopRow\": {0}", HasTopRow),
                string.Format("\"HasBottomRow\": {0}", HasBottomRow),
                string.Format("\"HasPreTutorial\": {0}", HasPreTutorial),
                string.Format("\"HasTutorial\": {0}", HasTutorial),
                string.Format("\"HasPostTutorial\": {0}", HasPostTutorial),
                string.Format("\"DisablePreStars\": {0}", DisablePreStars),
                string.Format("\"DisableZenWidget\": {0}", DisableZenWidget),
                string.Format("\"DisableQuickWidget\": {0}", DisableQuickWidget),
                string.Format("\"DisableSmartWidget\": {0}", DisableSmartWidget),
                string.Format("\"Composition\": \"{0}\"", Composition),
                string.Format("\"TutorialBoardAnchor\": [{0}, {1}]", TutorialBoardAnchor.X, TutorialBoardAnchor.Y),
                string.Format("\"TutorialAnchorOffset\": [{0}, {1}]", TutorialAnchorOffset.X, TutorialAnchorOffset.Y),
                string.Format("\"ScramblesPerAxis\": {0}", ScramblesPerAxis),
                string.Format(CultureInfo.InvariantCulture, "\"MinimumScrambleRatio\": {0}", MinimumScrambleRatio),
                string.Format("\"TimePar\": {0}", TimePar),
                string.Format("\"MovesPar\": {0}", MovesPar),
                string.Format("\"Orientation\": {0}", Orientation),
                string.Format("\"DisableZoom\": {0}", DisableZoom),
                string.Format(CultureInfo.InvariantCulture, "\"CustomScale\": {0}", CustomScale),
                string.Format("\"PieceList\": [\n\t\t[{0}]\n\t]", string.Join("],\n\t\t[", pieceListList.ToArray())),
                string.Format("\"LockedAxes\": {0}", lockedAxesList),
                string.Format("\"ScramblingRules\": {0}", scramblingRules)
            };
            // The doubled braces in the format string produce literal braces. Entries are joined
            // with a comma, a newline and a tab.
            return string.Format("{{\n\t{0}\n}}", string.Join(",\n\t", formatItems.ToArray()));
        }
        public static BoardSetup FromJSON(string json)
        {
            JSONNode data = JSON.Parse(json);
            int width = data["Width"].AsInt;
            int height = data["Height"].AsInt;
            float sizeRatio = data["SizeRatio"].AsFloat;
            int scrambleMoves = data["ScrambleMoves"].AsInt;
            // Width, height, size ratio and scramble moves go through the constructor, so every
            // later field begins at its constructor default.
            BoardSetup board = new BoardSetup(width, height, sizeRatio, scrambleMoves);
            board.Name = data["Name"];
            board.Axes = data["Axes"].AsInt;
            board.Pieces = data["Pieces"].AsInt;
            board.HasTopRow = data["HasTopRow"].AsBool;
            board.HasBottomRow = data["HasBottomRow"].AsBool;
            board.PieceList = new PieceType[board.Width, board.Height];
            foreach (JSONNode piece in data["PieceList"].Childs)
            {
                // Each PieceList child is read as an [x, y, value] triple, the same layout ToJSON
                // writes. Cells that are not listed keep their default value.
                board.PieceList[piece[0].AsInt, piece[1].AsInt] = (PieceType)piece[2].AsInt;
            }
            // A missing or empty Version counts as 2. Version 2 runs the 2→3 and 3→4 upgrades,
            // version 3 runs 3→4, version 4 runs 4→5 and 5→6, and version 5 runs 5→6. Fields an
            // upgrade does not touch keep constructor values. So Composition is "default" for a
            // version 2 or 3 file but empty for a version 4 file.
            if (data["Version"] == null || data["Version"] == string.Empty || data["Version"].AsInt == 2)
            {
                board.Version = 2;
                board.UpgradeFrom2to3();
                board.UpgradeFrom3to4();
            }
            else if (data["Version"].AsInt == 3)
            {
                board.Version = 3;
                board.UpgradeFrom3to4();
            }
            else if (data["Version"].AsInt == 4)
            {
                board.Version = 4;
                board.UpgradeFrom4to5();
                board.UpgradeFrom5to6();
            }
            else if (data["Version"].AsInt == 5)
            {
                board.Version = 5;
                board.UpgradeFrom5to6();
            }
            // Each block reads the fields that exist from a given version on. A version 4 file,
            // for example, reads the >2 and >3 blocks, while Composition and the Disable flags
            // keep their upgraded values.
            if (board.Version > 2)
            {
                board.HasPreTutorial = data["HasPreTutorial"].AsBool;
                board.HasTutorial = data["HasTutorial"].AsBool;
                board.HasPostTutorial = data["HasPostTutorial"].AsBool;
                board.TutorialBoardAnchor = new XY(data["TutorialBoardAnchor"][0].AsInt, data["TutorialBoardAnchor"][1].AsInt);
                board.TutorialAnchorOffset = new XY(data["TutorialAnchorOffset"][0].AsInt, data["TutorialAnchorOffset"][1].AsInt);
                board.ScramblesPerAxis = data["ScramblesPerAxis"].AsInt;
                board.TimePar = data["TimePar"].AsInt;
                board.MovesPar = data["MovesPar"].AsInt;
                board.Orientation = data["Orientation"].AsBool;
                board.MinimumScrambleRatio = data["MinimumScrambleRatio"].AsFloat;
                // LockedAxes becomes null when the key is missing, empty or has no children.
                // Otherwise the array is sized to the child count and filled in order from [x, y]
                // pairs.
                if (data["LockedAxes"] == null || data["LockedAxes"] == string.Empty || data["LockedAxes"].Count <= 0)
                {
                    board.LockedAxes = null;
                }
                else
                {
                    board.LockedAxes = new XY[data["LockedAxes"].Count];
                    int index = 0;
                    foreach (JSONNode piece in data["LockedAxes"].Childs)
                    {
                        board.LockedAxes[index++] = new XY(piece[0].AsInt, piece[1].AsInt);
                    }
                }
                // ScramblingRules follows the same null-or-filled rule as LockedAxes. Since
                // CountPieces only derives a scramble count when this is null, a filled list also
                // stops that default.
                if (data["ScramblingRules"] == null || data["ScramblingRules"] == string.Empty || data["ScramblingRules"].Count <= 0)
                {
                    board.ScramblingRules = null;
                }
                else
                {
                    board.ScramblingRules = new XY[data["ScramblingRules"].Count];
                    int index = 0;
                    foreach (JSONNode piece in data["ScramblingRules"].Childs)
                    {
                        board.ScramblingRules[index++] = new XY(piece[0].AsInt, piece[1].AsInt);
                    }
                }
            }
            if (board.Version > 3)
            {
                board.DisableZoom = data["DisableZoom"].AsBool;
                board.CustomScale = data["CustomScale"].AsFloat;
            }
            if (board.Version > 4)
            {
                // Composition is taken as the node's string value.
                board.Composition = data["Composition"];
            }
            if (board.Version > 5)
            {
                board.DisablePreStars = data["DisablePreStars"].AsBool;
                board.DisableZenWidget = data["DisableZenWidget"].AsBool;
                board.DisableQuickWidget = data["DisableQuickWidget"].AsBool;
                board.DisableSmartWidget = data["DisableSmartWidget"].AsBool;
            }
            return board;
        }

        /// <summary>
        /// The Upgrade methods only assign default values to the fields introduced at each step.
        /// They do not change Version.
        /// </summary>
        public void UpgradeFrom2to3()
        {
            this.HasPreTutorial = false;
            this.HasTutorial = false;
            this.HasPostTutorial = false;

            this.TutorialBoardAnchor = new XY(0, 0);
            this.TutorialAnchorOffset = new XY(0, 0);
            this.ScramblesPerAxis = SCRAMBLES_PER_AXIS;
            this.LockedAxes = null;
            this.MinimumScrambleRatio = 0.0f;
            this.ScramblingRules = null;
            this.TimePar = 0;
            this.MovesPar = 0;
            this.Orientation = false;
        }

        public void UpgradeFrom3to4()
        {
            this.DisableZoom = false;
            this.CustomScale = 1.0f;
        }

        public void UpgradeFrom4to5()
        {
            // Unlike the constructor's "default", this upgrade leaves Composition empty.
            this.Composition = string.Empty;
        }

        public void UpgradeFrom5to6()
        {
            this.DisablePreStars = false;
            this.DisableZenWidget = false;
            this.DisableQuickWidget = false;
            this.DisableSmartWidget = false;
        }
    }
}
