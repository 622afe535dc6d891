/*
 * Pulls link strings and visible text out of a Flash SWF movie and writes them, one per line, to
 * an output stream. GetSwfMetaData runs ConvertSwf2Html, which checks the 8-byte header, loads the
 * whole movie into m_fileBuf (inflating it with SharpZipLib when the signature is CWS), reads the
 * movie header and hands off to ParseTags. ParseTags walks the tag list and sends each known tag
 * to a parser that moves the shared cursor m_filePos through GetByte, GetWord, GetDWord, GetString
 * and the bit reader GetBits. Font tags fill m_glyphInfo with code tables that later DefineText
 * records use to turn glyph indices into characters, so a font must be parsed before text that
 * uses it. Action bytecode is scanned for strings, and those that pass StringIsLink are printed.
 */
namespace Jallavik.ASM.AssetConfig
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.IO;
    using ICSharpCode.SharpZipLib;
    using ICSharpCode.SharpZipLib.Zip;
    using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

    #region Enumerations

    /// <summary>
    /// Action codes read by ParseDoAction. sactionHasLength is a mask, not an action: every code
    /// with the 0x80 bit set is followed by a 16-bit length. All the other members here have that
    /// bit set.
    /// </summary>
    internal enum ActionCode
    {
        sactionHasLength = 0x80,
        sactionGotoFrame = 0x81,
        sactionGetURL = 0x83,
        sactionWaitForFrame = 0x8a,
        sactionPush = 0x96,
        sactionJump = 0x99,
        sactionIf = 0x9d,
        sactionGetURL2 = 0x9a,
        sactionGotoFrame2 = 0x9f,
        sactionWaitForFrame2 = 0x8d,
        sactionDefineFunction = 0x9b,
        sactionConstantPool = 0x88
    }

    /// <summary>
    /// Bit flags of a clip event mask. Only kClipEventKeyPress is tested, in ParsePlaceObject2,
    /// where it means one extra byte comes before the actions.
    /// </summary>
    internal enum ClipEvent
    {
        kClipEventLoad = 0x1,
        kClipEventEnterFrame = 0x2,
        kClipEventUnload = 0x4,
        kClipEventMouseMove = 0x8,
        kClipEventMouseDown = 0x10,
        kClipEventMouseUp = 0x20,
        kClipEventKeyDown = 0x40,
        kClipEventKeyUp = 0x80,
        kClipEventData = 0x100,
        kClipEventInitialize = 0x200,
        kClipEventPress = 0x400,
        kClipEventRelease = 0x800,
        kClipEventReleaseOutside = 0x1000,
        kClipEventRollOver = 0x2000,
        kClipEventRollOut = 0x4000,
        kClipEventDragOver = 0x8000,
        kClipEventDragOut = 0x10000,
        kClipEventKeyPress = 0x20000
    }

    /// <summary>
    /// Bits of the 16-bit flags word in DefineEditText. ParseDefineEditText tests Password,
    /// HasFont, HasTextColor, HasMaxLength, HasLayout, HasText and HTML.
    /// </summary>
    internal enum EditText
    {
        seditTextFlagsHasFont = 0x1,
        seditTextFlagsHasMaxLength = 0x2,
        seditTextFlagsHasTextColor = 0x4,
        seditTextFlagsReadOnly = 0x8,
        seditTextFlagsPassword = 0x10,
        seditTextFlagsMultiline = 0x20,
        seditTextFlagsWordWrap = 0x40,
        seditTextFlagsHasText = 0x80,
        seditTextFlagsUseOutlines = 0x100,
        seditTextFlagsHTML = 0x200,
        seditTextFlagsBorder = 0x800,
        seditTextFlagsNoSelect = 0x1000,
        seditTextFlagsHasLayout = 0x2000,
        seditTextFlagsAutoSize = 0x4000
    }

    /// <summary>
    /// Several members share a value, such as fillGradient and fillLinearGradient. So this is a set
    /// of constants rather than distinct cases. ParseShapeStyle uses only fillGradient and
    /// fillBits, as bit masks: a type of 0x12 also passes the 0x10 test and is read as a gradient.
    /// </summary>
    internal enum FillStyle
    {
        fillSolid = 0,
        fillGradient = 0x10,
        fillLinearGradient = 0x10,
        fillRadialGradient = 0x12,
        fillMaxGradientColors = 8,
        fillVectorPattern = 0x20,
        fillRaggedCrossHatch = 0x20,
        fillDiagonalLines = 0x21,
        fillCrossHatchLines = 0x22,
        fillStipple = 0x23,
        fillBits = 0x40,
        fillBitsClip = 0x1,
        fillBitsNoSmooth = 0x2,
        fillLooseClip = 0x1,
        fillOverlapClip = 0x2
    }

    /// <summary>
    /// Bits of the info byte in DefineFontInfo. Only tfontWideChars is tested; it decides whether
    /// each code table entry is 16 or 8 bits.
    /// </summary>
    internal enum FontStyle
    {
        tfontWideChars = 1,
        tfontBold = 2,
        tfontItalic = 4,
        tfontANSI = 0x10,
        tfontShiftJIS = 0x20,
        tfontUnicode = 0x30
    }

    #endregion

    /// <summary>
    /// One record per font id in m_glyphInfo. Because this is a struct, the dictionary holds a
    /// copy. Code that changes a field must read the entry, change it and store it back, as
    /// ParseDefineFontInfo and ParseDefineFont2 do.
    /// </summary>
    public struct GlyphInfo
    {
        /// <summary>
        /// True when the code table was read as 16-bit entries.
        /// </summary>
        public bool bWideCodes;
        /// <summary>
        /// Number of glyphs in the font, from DefineFont or DefineFont2; it sizes piCodeTable.
        /// </summary>
        public int iGlyphCount;
        /// <summary>
        /// Maps a glyph index to a character code. It stays null after DefineFont until a
        /// DefineFontInfo tag for the same id fills it; ParseTextRecord prints nothing for a font
        /// without it.
        /// </summary>
        public ushort[] piCodeTable;
    }

    /// <summary>
    /// All conversion state lives in fields, and ConvertSwf2Html resets the cursor and bit state
    /// when it ends. m_glyphInfo is created only in the constructor and is never cleared here, so
    /// font entries stay after a conversion.
    /// </summary>
    public class Swf2Html
    {
        /// <summary>
        /// StringIsLink uses this with IndexOf. A string containing ':' passes only if "http"
        /// appears anywhere in it, not only at its start.
        /// </summary>
        private const string FILTER_PREFIXES = "http";
        /// <summary>
        /// Pipe-separated substrings, matched anywhere and case-sensitively. For example,
        /// "page.html" matches already at "htm".
        /// </summary>
        private const string FILTER_SUFFIXES = "htm|html|swf|jpg|jpeg|gif|mp3|wav|cfm";
        /// <summary>
        /// The whole movie, including its 8-byte header. For CWS files it holds the inflated data
        /// with the header put back in front, so offsets mean the same for both kinds of file.
        /// </summary>
        byte[] m_fileBuf;
        /// <summary>
        /// Read cursor shared by every reader. Tag, action and button parsers jump it to computed
        /// end offsets rather than relying on having consumed exact byte counts.
        /// </summary>
        uint m_filePos;
        /// <summary>
        /// First the total length declared in the header; after inflating a CWS file, the actual
        /// buffer length.
        /// </summary>
        uint m_fileSize;
        /// <summary>
        /// Offset of the first tag, just past the frame rectangle, frame rate and frame count.
        /// ParseTags rewinds to it at the top level.
        /// </summary>
        uint m_fileStart;
        /// <summary>
        /// Header byte 3. A value of 6 or more makes GetEventFlags read 32 bits and makes
        /// ParseTextRecord write whole 16-bit characters.
        /// </summary>
        ushort m_fileVersion;
        string m_auxPrefixes;
        string m_auxSuffixes;
        /// <summary>
        /// Count (0 to 8) of low bits of m_bitBuf not yet consumed by GetBits.
        /// </summary>
        int m_bitPos;
        /// <summary>
        /// Current byte of the bit reader, with bits already consumed masked off.
        /// </summary>
        uint m_bitBuf;
        /// <summary>
        /// Set by GetTag. m_tagEnd is the offset just past the tag body, and m_tagLen is the body
        /// length. m_tagZero is m_tagStart plus 4 when the long length form was used.
        /// </summary>
        uint m_tagStart, m_tagZero, m_tagEnd, m_tagLen;
        /// <summary>
        /// Bit widths of fill-style and line-style indices in shape records. They are read per
        /// glyph and replaced when a shape record brings new styles.
        /// </summary>
        int m_nFillBits;
        int m_nLineBits;
        /// <summary>
        /// Glyph data keyed by font id. Add is used when a font is defined, so each id is expected
        /// once per instance.
        /// </summary>
        Dictionary<ushort, GlyphInfo> m_glyphInfo;
        /// <summary>
        /// Both flags are set true in the constructor; m_dumpLinks gates PrintLink, and m_dumpText
        /// gates PrintParagraph and all glyph text in ParseDefineText.
        /// </summary>
        bool m_dumpLinks;
        bool m_dumpText;
        /// <summary>
        /// Reads start at the stream's current position, while sizes are checked against its full
        /// Length. So the stream should be positioned at the SWF header.
        /// </summary>
        FileStream m_inputFile;
        /// <summary>
        /// Wraps the caller's output stream and is flushed after every write instead of being
        /// closed here.
        /// </summary>
        StreamWriter m_outputWriter;

        private string StripPrefix(string str, string pre)
        {
            if (str == "")
                return "";
            else if (pre == "")
                return str;
            else
                return str.Replace(pre, "");
        }

        /// <summary>
        /// Cuts at the last occurrence of suffix and drops it with everything after it. For
        /// example, "a.html" with "html" gives "a.".
        /// </summary>
        private string StripSuffix(string str, string suffix)
        {
            if (str == "")
                return "";
            else if (suffix == "")
                return str;
            else
            {
                int pos = str.LastIndexOf(suffix);
                return str.Substring(0, pos);
            }
        }

        /// <summary>
        /// Moves the cursor without touching the bit reader, unlike GetByte, GetWord and GetDWord.
        /// </summary>
        private void SkipBytes(uint n)
        {
            m_filePos += n;
        }

        /// <summary>
        /// Resets the bit reader first, so any bits left over from a bit field are dropped and the
        /// next field starts on a byte boundary.
        /// </summary>
        private byte GetByte()
        {
            InitBits();
            return m_fileBuf[m_filePos++];
        }

        /// <summary>
        /// Little-endian: bytes 0x34 then 0x12 give 0x1234. The bit reader is reset as with
        /// GetByte.
        /// </summary>
        private ushort GetWord()
        {
            byte[] b = { m_fileBuf[m_filePos], m_fileBuf[m_filePos + 1] };

            m_filePos += 2;
            InitBits();

            return (ushort)(b[0] | (b[1] << 8));
        }

        /// <summary>
        /// Little-endian 32-bit read. Bytes 0x10 0x27 0x00 0x00 give 10000.
        /// </summary>
        private uint GetDWord()
        {
            byte[] b = { m_fileBuf[m_filePos], m_fileBuf[m_filePos + 1], m_fileBuf[m_filePos + 2], m_fileBuf[m_filePos + 3] };

            m_filePos += 4;
            InitBits();

            return (uint)(b[0] | ((uint)b[1] << 8) | ((uint)b[2] << 16) | ((uint)b[3] << 24));
        }

        private void SetPrefixFilters(string filters)
        {
            m_auxPrefixes = filters;
        }

        private void SetSuffixFilters(string filters)
        {
            m_auxSuffixes = filters;
        }

        private Boolean FilterLink(string str, string filters, Boolean isSuffix)
        {
            if (filters == "")
            {
                // No need for filtering.
                return false;
            }
            else if (isSuffix)
            {
                string[] arr = filters.Split('|');
                foreach (string filter in arr)
                {
                    StripSuffix(str, filter);
                }
                return true;
            }
            else
            {
                StripPrefix(str, filters);
                return true;
            }
        }
        private Boolean StringIsLink(string str)
        {
            string[] arr;
            int pos = str.IndexOf(':');
            if (pos >= 0)
            {
                pos = str.IndexOf(FILTER_PREFIXES);

                if (pos < 0)
                {
                    // The string starts with non-accepted prefixes.
                    return false;
                }
                else
                {
                    arr = FILTER_SUFFIXES.Split('|');

                    for (int i = 0; i < arr.Length; i++)
                    {
                        pos = str.IndexOf(arr[i]);

                        if (pos >= 0)
                        {
                            // Found.
                            return true;
                        }
                    }

                    // Not Found.
                    return false;
                }
            }
            else
            {
                // No colon, so a relative name such as "intro.swf" is accepted on its suffix
                // alone.
                arr = FILTER_SUFFIXES.Split('|');

                for (int i = 0; i < arr.Length; i++)
                {
                    pos = str.IndexOf(arr[i]);

                    if (pos >= 0)
                    {
                        // Found.
                        return true;
                    }
                }

                return false;
            }
        }

        private void PrintChar(char ch)
        {
        }

        /// <summary>
        /// Removes CR, LF and NUL so each string becomes exactly one output line. The NUL removal
        /// matters because GetString keeps the terminator in its result.
        /// </summary>
        private void PrintString(string str)
        {
            str = str.Replace("\r\n", "");
            str = str.Replace("\n", "");
            str = str.Replace("\r", "");
            str = str.Replace("\0", "");

            m_outputWriter.WriteLine(str);
            m_outputWriter.Flush();
        }

        /// <summary>
        /// Only strings that StringIsLink accepts are written.
        /// </summary>
        private void PrintLink(string str)
        {
            if (m_dumpLinks && StringIsLink(str))
            {
                PrintString(str);
            }
        }

        /// <summary>
        /// Used for plain edit-field text; HTML edit text goes through PutString and is not gated
        /// by m_dumpText.
        /// </summary>
        private void PrintParagraph(string str)
        {
            if (m_dumpText)
            {
                PrintString(str);
            }
        }

        /// <summary>
        /// Only stores the streams and clears state; nothing is read until GetSwfMetaData. The
        /// writer uses StreamWriter's default UTF-8 encoding, so characters above 0x7F written by
        /// PutByte take two bytes in the file.
        /// </summary>
        public Swf2Html(FileStream inputFile, FileStream outputFile)
        {
            m_outputWriter = new StreamWriter(outputFile);
            m_inputFile = inputFile;
            m_fileBuf = null;
            m_filePos = 0;
            m_fileSize = 0;
            m_fileStart = 0;
            m_fileVersion = 0;
            m_bitPos = 0;
            m_bitBuf = 0;
            m_dumpLinks = true;
            m_dumpText = true;

            m_glyphInfo = new Dictionary<ushort, GlyphInfo>(10);
        }

        /// <summary>
        /// Returns false when the body cannot be read fully or inflates to nothing. It throws when
        /// the header cannot be read, the signature is neither FWS nor CWS, or the declared size is
        /// under 8.
        /// </summary>
        public Boolean GetSwfMetaData()
        {
            return ConvertSwf2Html();
        }

        /// <summary>
        /// The 16-bit header packs the tag code in its upper 10 bits and the length in its low 6
        /// bits. For example, 0x0B05 gives code 44 and length 5. A length field of 0x3f means the
        /// real length follows as a 32-bit value. m_tagEnd is set from the position after the
        /// header, so callers can jump past the body however much they read.
        /// </summary>
        private ushort GetTag()
        {
            m_tagStart = m_filePos;
            m_tagZero = m_tagStart;

            ushort tag = GetWord();
            
            uint nLen = (uint)(tag & 0x3f);

            tag >>= 6;

            if (nLen == 0x3f)
            {
                nLen = GetDWord();
                m_tagZero += 4;	// already read 4 bytes
            }

            m_tagEnd = m_filePos + nLen;
            m_tagLen = nLen;

            return tag;
        }

        /// <summary>
        /// A 5-bit width comes first, then four signed fields of that width: a width of 15 takes 65
        /// bits, over 9 bytes. InitBits makes the rectangle start on a byte boundary; the next byte
        /// read drops the padding bits.
        /// </summary>
        private void GetRect(ref swf_SRECT r)
        {
            InitBits();

            int nBits = (int)GetBits(5);
            r.xmin = GetSBits(nBits);
            r.xmax = GetSBits(nBits);
            r.ymin = GetSBits(nBits);
            r.ymax = GetSBits(nBits);
        }

        /// <summary>
        /// Scale and rotate are optional, each behind a 1-bit flag. A missing scale defaults to
        /// 0x00010000, which is 1.0 in 16.16 fixed point. The translation fields are always read.
        /// </summary>
        private void GetMatrix(ref swf_MATRIX mat)
        {
            InitBits();

            if (GetBits(1) != 0)
            {// has scale
                int nBits = (int)GetBits(5);
                mat.a = GetSBits(nBits);
                mat.d = GetSBits(nBits);
            }
            else
                mat.d = mat.a = 0x00010000;
            if (GetBits(1) != 0)
            {// has rotate
                int nBits = (int)GetBits(5);
                mat.b = GetSBits(nBits);
                mat.c = GetSBits(nBits);
            }
            else
                mat.c = mat.b = 0;

            {// tx and ty always present
                int nBits = (int)GetBits(5);
                mat.tx = GetSBits(nBits);
                mat.ty = GetSBits(nBits);
            }
        }

        /// <summary>
        /// The add flag comes before the multiply flag, but multiply terms are read before add
        /// terms. Defaults are 256 for multiply terms (1.0 in 8.8) and 0 for add terms. The alpha
        /// terms are read only when hasAlpha is true, and otherwise stay at the aa and ab values
        /// set first.
        /// </summary>
        private void GetCxform(ref swf_CXFORM cx, Boolean hasAlpha)
        {
            InitBits();

            Boolean fHasAdd = !(GetBits(1) == 0);
            Boolean fHasMult = !(GetBits(1) == 0);
            int nBits = (int)GetBits(4);
            cx.aa = 256;
            cx.ab = 0;

            if (fHasMult)
            {
                cx.ra = (short)GetSBits(nBits);
                cx.ga = (short)GetSBits(nBits);
                cx.ba = (short)GetSBits(nBits);
                if (hasAlpha)
                    cx.aa = (short)GetSBits(nBits);
            }
            else
                cx.ra = cx.ga = cx.ba = 256;
            if (fHasAdd)
            {
                cx.rb = (short)GetSBits(nBits);
                cx.gb = (short)GetSBits(nBits);
                cx.bb = (short)GetSBits(nBits);
                if (hasAlpha)
                    cx.ab = (short)GetSBits(nBits);
            }
            else
                cx.rb = cx.gb = cx.bb = 0;
        }

        /// <summary>
        /// Each byte becomes one char with no decoding. The trailing NUL stays in the result. For
        /// bytes 'a','b',0 the result is "ab\0", with the cursor just past the 0; an empty string
        /// comes back as "\0".
        /// </summary>
        private string GetString()
        {
            string str = "";

            str += (char)m_fileBuf[m_filePos];
            while (GetByte() != 0)
            {
                str += (char)m_fileBuf[m_filePos];
            }

            return str;
        }

        /// <summary>
        /// Bytes are stored red, green, blue, then optional alpha. Alpha defaults to 255 and moves
        /// to the top byte of the result.
        /// </summary>
        private uint GetColor(bool fWithAlpha)
        {
            //	0xAARRGGBB
            uint r = GetByte();
            uint g = GetByte();
            uint b = GetByte();
            uint a = 255;

            if (fWithAlpha)
                a = GetByte();

            return (a << 24) | (r << 16) | (g << 8) | b;
        }

        /// <summary>
        /// Clip event masks are 32 bits from version 6 on and 16 bits before.
        /// </summary>
        private uint GetEventFlags()
        {
            return m_fileVersion >= 6 ? GetDWord() : GetWord();
        }

        private void InitBits()
        {
            m_bitPos = 0;
            m_bitBuf = 0;
        }

        /// <summary>
        /// Sign-extends by copying the top bit of the n-bit field. Five raw bits 11110 (30) have
        /// bit 4 set, so val is ORed with -1 &lt;&lt; 5 and becomes -2.
        /// </summary>
        private int GetSBits(int n)
        {
            int val = (int)GetBits(n);

            if ((val & (1 << (n - 1))) != 0)
            // need to sign extend
                val |= -1 << n;
            
            return val;
        }

        /// <summary>
        /// Reads n bits from the most significant bit first, loading a new byte whenever m_bitBuf
        /// runs out. For example, with no bits buffered and the next byte 0xB4, GetBits(5) returns
        /// 0b10110 (22) and leaves 3 bits (100) in m_bitBuf. A following GetBits(3) returns 4 and
        /// empties the buffer.
        /// </summary>
        private uint GetBits(int n)
        {
            uint retval = 0;

            while (true)
            {
                int funbits = n - m_bitPos;

                if (funbits > 0)
                {
                    retval |= m_bitBuf << funbits;
                    n -= m_bitPos;
                    // GetByte resets the bit state, so m_bitBuf and m_bitPos must be set after it,
                    // as here.
                    m_bitBuf = GetByte();
                    m_bitPos = 8;
                    continue;
                }
                else
                { /* (funbits <= 0) */
                    retval |= m_bitBuf >> -funbits;
                    m_bitPos -= n;
                    // Masks off the bits just returned, keeping only the m_bitPos unread low bits.
                    m_bitBuf &= (byte)(0xff >> (8 - m_bitPos));
                    break;
                }
            }
            return retval;
        }

        /// <summary>
        /// Reads the flags byte and depth, then each optional field in the order its flag bit
        /// allows. Values are discarded; they are read only to reach the clip actions, whose action
        /// strings can print links.
        /// </summary>
        private void ParsePlaceObject2()
        {
            byte nFlag = GetByte();
            ushort depth = GetWord();

            if ((nFlag & (int)PlaceObject.splaceCharacter) != 0)
            {               // hasCharId
                ushort charID = GetWord();
            }

            if ((nFlag & (int)PlaceObject.splaceMatrix) != 0)
            {               // hasMatrix
                swf_MATRIX mat = new swf_MATRIX();
                GetMatrix(ref mat);
            }

            if ((nFlag & (int)PlaceObject.splaceColorTransform) != 0)
            {               // hasCXform
                swf_CXFORM cx = new swf_CXFORM();
                GetCxform(ref cx, true);
            }

            if ((nFlag & (int)PlaceObject.splaceRatio) != 0)
            {               // hasRatio
                ushort ratio = GetWord();
            }

            if ((nFlag & (int)PlaceObject.splaceName) != 0)
            {               // hasName
                string name;
                name = GetString();
            }

            if ((nFlag & (int)PlaceObject.splaceDefineClip) != 0)
            {               // hasClipDepth
                ushort depth2 = GetWord();
            }

            // Clip action records are first counted by reading them as tag headers and jumping to
            // each m_tagEnd until a zero header. Event flag words are then read, and the loop
            // stops when one reads 0.
            if ((nFlag & (int)PlaceObject.splaceDefineActions) != 0)
            {               // hasClip
                int nClipActionRecords = 0;

                // get number of clip action records
                for (; GetTag() != 0; m_filePos = m_tagEnd)
                    nClipActionRecords++;

                // get action flags and parse action code
                for (uint actionFlags = GetEventFlags(), secondActionFlag = GetEventFlags();
                     secondActionFlag != 0;
                     secondActionFlag = GetEventFlags())
                {
                    // Each event carries a 32-bit length before its action bytecode. ParseDoAction
                    // itself stops at a zero action code.
                    uint nLen = GetDWord();
                    uint iByte = m_filePos + nLen;

                    // Key-press events have one extra key-code byte before the actions.
                    if ((secondActionFlag & (uint)ClipEvent.kClipEventKeyPress) != 0)
                    {
                        nLen--;
                        byte propFlagByte = GetByte();
                    }

                    // now parse action code
                    ParseDoAction(false);
                }
            }
        }

        /// <summary>
        /// Read only to move the cursor past the style arrays of a shape; no values are kept. Fill
        /// entries are gradients (matrix, count byte, then ratio byte and color pairs), bitmaps (id
        /// and matrix) or solid colors. The loops run from 1 to the count inclusive, so a count of
        /// n reads n entries.
        /// </summary>
        private void ParseShapeStyle(bool fWithAlpha)
        {
            ushort iStyle = 0;

            //
            // parse fill style
            ushort nFill = GetByte();
            // A count byte of 0xff means the real count follows as a 16-bit word.
            if (nFill == 0xff)
                nFill = GetWord();

            for (iStyle = 1; iStyle <= nFill; iStyle++)
            {
                ushort fsType = GetByte();

                if ((fsType & (int)FillStyle.fillGradient) != 0)
                {
                    swf_MATRIX mat = new swf_MATRIX();
                    GetMatrix(ref mat);

                    ushort numGradients = GetByte();
                    for (ushort i = 0; i < numGradients; i++)
                    {
                        byte iGrad = GetByte();
                        uint col = GetColor(fWithAlpha);
                    }
                }
                else if ((fsType & (int)FillStyle.fillBits) != 0)
                {
                    ushort id = GetWord();
                    swf_MATRIX mat = new swf_MATRIX();
                    GetMatrix(ref mat);
                }
                else
                {
                    uint col = GetColor(fWithAlpha);
                }
            }


            //
            // parse line style
            ushort nLine = GetByte();
            if (nLine == 255)                // special case: extended
                nLine = GetWord();

            for (iStyle = 1; iStyle <= nLine; iStyle++)
            {
                // Each line style is a 16-bit width and a color.
                ushort width = GetWord();
                uint col = GetColor(fWithAlpha);
            }
        }

        /// <summary>
        /// Returns true once the shape ends. A first bit of 0 starts a style-change record, and
        /// five zero flag bits after it are the end record. A first bit of 1 starts an edge record,
        /// whatever the local name suggests. xLast and yLast track the pen position only to consume
        /// the deltas; nothing is drawn.
        /// </summary>
        bool ParseShapeRecord(ref int xLast, ref int yLast, bool fWithAlpha)
        {
            bool fStateChange = !(GetBits(1) == 0);

            if (!fStateChange)
            {
                //
                // Style Change Record
                //

                ushort flags = (ushort)GetBits(5);
                if (flags == 0)
                {       // EndShapeRecord
                    return true;
                }
                if ((flags & (int)ShapeCharter.eflagsMoveTo) != 0)
                {
                    ushort nBits = (ushort)(GetBits(5));
                    int x = GetSBits(nBits);
                    int y = GetSBits(nBits);
                    xLast = x;
                    yLast = y;
                }

                if ((flags & (int)ShapeCharter.eflagsFill0) != 0)
                {
                    // change fill0style
                    int i = (int)GetBits(m_nFillBits);
                }
                if ((flags & (int)ShapeCharter.eflagsFill1) != 0)
                {
                    // change fill1style
                    int i = (int)GetBits(m_nFillBits);
                }
                if ((flags & (int)ShapeCharter.eflagsLine) != 0)
                {
                    // change line style
                    int i = (int)GetBits(m_nLineBits);
                }
                // ParseShapeStyle reads whole bytes and so resets the bit reader; the new 4-bit
                // fill and line widths then start on a fresh byte.
                if ((flags & (int)ShapeCharter.eflagsNewStyles) != 0)
                {
                    // newStyle is set
                    ParseShapeStyle(fWithAlpha);

                    m_nFillBits = (ushort)GetBits(4);
                    m_nLineBits = (ushort)GetBits(4);
                }

                // A style-change record also ends the shape when its flags include eflagsEnd.
                return (flags & (int)ShapeCharter.eflagsEnd) != 0;
            }
            else
            {
                //
                // Edge Record
                //

                if (!(GetBits(1) == 0))
                {
                    //
                    // straight edge
                    //

                    ushort nBits = (ushort)(GetBits(4) + 2);
                    int xDelta, yDelta;
                    if (!(GetBits(1) == 0))
                    { // general line
                        xDelta = GetSBits(nBits);
                        yDelta = GetSBits(nBits);
                    }
                    else
                    {
                        // With the general-line bit clear, one more bit chooses a vertical line (y
                        // only) or a horizontal line (x only).
                        if (!(GetBits(1) == 0))
                        {
                            //
                            // vertical line
                            //
                            yDelta = GetSBits(nBits);
                            xDelta = 0;
                        }
                        else
                        {
                            //
                            // horizontal line
                            //
                            yDelta = 0;
                            xDelta = GetSBits(nBits);
                        }
                    }

                    xLast += xDelta;
                    yLast += yDelta;
                }
                else
                {
                    //
                    // curved edge
                    //

                    ushort nBits = (ushort)(GetBits(4) + 2);

                    // Curves carry a control delta and then an anchor delta, both relative. Adding
                    // both leaves xLast and yLast at the curve's end point.
                    int xContl = GetSBits(nBits);
                    int yContl = GetSBits(nBits);
                    xLast += xContl;
                    yLast += yContl;
                    int xDelta = GetSBits(nBits);
                    int yDelta = GetSBits(nBits);
                    xLast += xDelta;
                    yLast += yDelta;
                }
                return false;
            }
        }

        /// <summary>
        /// iByte is the record's flags byte, already read by the caller. Its bits are split into
        /// locals that nothing here uses. The character id, depth and matrix are read;
        /// DefineButton2 records (fGetColorMatrix) also carry one color transform with alpha.
        /// </summary>
        void ParseButtonRecord(uint iByte, bool fGetColorMatrix)
        {
            uint reserved = iByte >> 4;
            uint hasBlendMode = (iByte & 8);
            uint hasFilters = (iByte & 4);
            uint hit = (iByte & 2);
            uint down = (iByte & 1);

            ushort charID = GetWord();
            ushort depth = GetWord();
            swf_MATRIX mat = new swf_MATRIX();
            GetMatrix(ref mat);

            if (fGetColorMatrix)
            {
                ushort num = 1;	// always 1
                for (int i = 0; 
                     i < num;
                     i++)
                {
                    swf_CXFORM cx = new swf_CXFORM();
                    GetCxform(ref cx, true);
                }
            }
        }

        /// <summary>
        /// Button records repeat until a zero flags byte, and then the button's action bytecode
        /// follows up to a zero action code.
        /// </summary>
        private void ParseDefineButton()
        {
            ushort id = GetWord();

            uint iByte = GetByte();
            do
            {
                ParseButtonRecord(iByte,false);
                // Reads the next flags byte straight from the buffer. This does not reset the bit
                // state, but the GetWord at the start of ParseButtonRecord does.
                iByte = m_fileBuf[m_filePos++];
            }
            while (iByte != 0);
        
            ParseDoAction(false);
        }

        /// <summary>
        /// After the id and track flags comes a 16-bit offset to the first action condition,
        /// counted from the offset field itself. For example, a field at 100 holding 20 leaves
        /// m_filePos at 102, so iNext is 102 + 20 - 2 = 120.
        /// </summary>
        private void ParseDefineButton2()
        {
            uint id = GetWord();
            byte trackFlags = GetByte();

            ushort cont = GetWord();
            uint iNext = m_filePos + cont - 2;

            byte bb;
            uint iByte= GetByte();
            do
            {
                ParseButtonRecord(iByte,true);
                bb = GetByte();
                iByte = bb;
            }
            while (bb != 0);

            // An offset of 0 means the button has no action conditions.
            if (cont == 0)
                return;	// no actions
            m_filePos = iNext;
            // Each condition record begins with the same kind of offset and a 16-bit condition
            // word, followed by actions. A zero offset marks the last record.
            while (true)
            {
                cont = GetWord();
                iNext = m_filePos + cont - 2;

                ushort condActions = GetWord();
                ParseDoAction(false);

                if (cont == 0)
                    return;	// end of record

                m_filePos = iNext;
            }
        }

        /// <summary>
        /// Reads actions one after another up to a zero code. Jump and If offsets are read but not
        /// followed, so every action is visited in file order. Strings from GetURL, Push and
        /// ConstantPool are offered to PrintLink. fPrintTag is not used in the body.
        /// </summary>
        private void ParseDoAction(bool fPrintTag)
        {
            while (true)
            {
                int code;
                code = GetByte();
                if (code == 0)
                {           // no more actions
                    return;
                }
                
                int nLength = 0;
                if (0 != ((ActionCode)code & ActionCode.sactionHasLength))
                {
                    // Codes without the 0x80 bit have no payload, so nLength stays 0 for them.
                    nLength = GetWord();
                }
                
                uint nEndOfTag;
                // The cursor is set to this offset after every action, so unknown codes and partly
                // read payloads are skipped exactly.
                nEndOfTag = m_filePos + (uint)nLength;
                switch (code)
                {
                    case (int)ActionCode.sactionGotoFrame:
                        ushort frame;
                        frame = GetWord();
                        break;
                        
                    // Only the first string, the URL, is read; the target string after it is
                    // skipped by the jump to nEndOfTag.
                    case (int)ActionCode.sactionGetURL:
                        {
                            string urlString;
                            urlString = GetString();
                            PrintLink(urlString);
                            break;
                        }
                        
                    case (int)ActionCode.sactionWaitForFrame:
                        ushort waitFrame;
                        waitFrame = GetWord();
                        byte skipCount;
                        skipCount = GetByte();
                        break;
                        
                    case (int)ActionCode.sactionWaitForFrame2:
                        byte sframe2;
                        sframe2 = GetByte();
                        break;
                        
                    case (int)ActionCode.sactionPush:	
                        // A Push payload is a run of typed values until the action's end offset.
                        // Each value is a type byte followed by data whose size depends on the
                        // type.
                        while (m_filePos < nEndOfTag)
                        {	    
                            byte pushCode;
                            pushCode = GetByte();
                            
                            switch (pushCode)
                            {
                                case (int)PushType.kPushStringType:
                                    string pString;
                                    pString = GetString();
                                    PrintLink(pString);
                                    break;
                                case (int)PushType.kPushFloatType:
                                    {
                                        GetDWord();
                                        break;  
                                    }
                                case (int)PushType.kPushRegisterType:
                                    {
                                        byte pReg;
                                        pReg = GetByte();
                                        break;
                                    }
                                case (int)PushType.kPushBooleanType:
                                    GetByte();
                                    break;
                                case (int)PushType.kPushDoubleType:	        /* double */
                                    {
                                        GetDWord();
                                        GetDWord();
                                        break;
                                    }
                                case (int)PushType.kPushIntegerType:
                                    {
                                        GetDWord();
                                        break;
                                    }
                                case (int)PushType.kPushConstant8Type:
                                    {
                                        GetByte();
                                        break;
                                    }
                                case (int)PushType.kPushConstant16Type:
                                    {
                                        GetWord();
                                        break;
                                    }
                            }
                        }
                        break;
                    
	                // Reads the name and parameter names, then the jump to nEndOfTag skips the
	                // rest of this action's payload. Whatever bytes follow are read as further
	                // actions by the same loop.
	                case (int)ActionCode.sactionDefineFunction:
                        string functName;
        		        functName = GetString();
        		
                        ushort nparams;
        		        nparams = GetWord();

                        for (int nIndex = 0; nIndex < nparams; nIndex++)
                        {
                            string paramName;
            		        paramName = GetString();
                        }
	        	        
                        break;
        	        
                    
                    case (int)ActionCode.sactionGetURL2:
                        byte iSendVarsMethod;
                        iSendVarsMethod = GetByte();
                        break;                    
                    
                    case (int)ActionCode.sactionIf:
                        {
                            ushort offSet;
                            offSet = GetWord();
                            break;
                        }
                        
                    
	                case (int)ActionCode.sactionJump:
                        {
                            ushort offSet;
                            offSet = GetWord();
                            break;
                        }
                    
                    case (int)ActionCode.sactionGotoFrame2:
                        {
                            byte playFlag;
                            playFlag = GetByte();
                            break;
                        }

                    
                    case (int)ActionCode.sactionConstantPool:
	                    // identifiers are used to access variables (string or object)
	                    // or to refer to functions using strings.  constant pool is the string table
	                    // that you can access by indexing.
                        {
                            ushort numStrings;
                            numStrings = GetWord();
                            for (ushort i = 0; i < numStrings; i++)
                            {
                                string str;
                                str = GetString();
                                PrintLink(str);
                            }
                        }
                        break;
                }
                m_filePos = nEndOfTag;
                
            }
        }

        /// <summary>
        /// The offset table starts at nTableStart, and its first entry is also its own size.
        /// Entries are 16-bit, so a first offset of 20 means 10 glyphs. The glyph count is stored
        /// before the shapes are parsed. The code table arrives later with DefineFontInfo for the
        /// same id.
        /// </summary>
        private void ParseDefineFont()
        {
            ushort id;
            id = GetWord();

            int nTableStart = (int)m_filePos;

            ushort nOffset;
            nOffset = GetWord();

            // getting length of array of offsets
            int nCount = nOffset / 2;
            GlyphInfo glyphInfo = new GlyphInfo();
            glyphInfo.iGlyphCount = nCount;
            m_glyphInfo.Add(id, glyphInfo);

            int[] nPosTable = new int[nCount];

            nPosTable[0] = nOffset;

            for (int i = 1; i < nCount; i++)
            {
                nPosTable[i] = GetWord();
            }

            for (int i = 0; i < nCount; i++)
            {
                // Glyph offsets are relative to the start of the offset table, not to the tag.
                m_filePos = (uint)(nPosTable[i] + nTableStart);
                InitBits();

                // Each glyph shape starts with its own 4-bit fill and line index widths, and has
                // no style arrays of its own.
                m_nFillBits = (ushort)GetBits(4);
                m_nLineBits = (ushort)GetBits(4);
                int xLast = 0;
                int yLast = 0;

                bool fEnd = false;
                while (!fEnd)
                {
                    fEnd = ParseShapeRecord(ref xLast, ref yLast, false);
                }
            }

            nPosTable = null;
        }

        /////////////////////////////////////////////////
        //
        // DefineFontInfo: skip the font name and read the code table
        private void ParseDefineFontInfo(bool isDefineFontInfo2)
        {
            ushort id = GetWord();
            uint nNameLen = GetByte();
            SkipBytes(nNameLen);
            //
            // we are not interested in buffering font name, though

            byte info = GetByte();
            // DefineFontInfo2 has one more byte after the info byte; it is skipped.
            if (isDefineFontInfo2)
            {
                GetByte();
            }

            if (m_glyphInfo.Count == 0)
                // We don't have any glyphs.
                return;

            // 
            // We assume that this tag appears after DefineFont tag.
            if (!m_glyphInfo.ContainsKey(id))
                // The id we got doesnt exists in our in memory table.
                return;

            // Copy out, attach the code table, and write back at the end: GlyphInfo is a struct,
            // so changing the copy alone would not reach the dictionary.
            GlyphInfo tmpGlyphInfo = m_glyphInfo[id];
            int nGlyphCount = tmpGlyphInfo.iGlyphCount;
            tmpGlyphInfo.piCodeTable = new ushort[nGlyphCount];
            for (int i = 0; i < nGlyphCount; i++)
            {
                if ((info & (int)FontStyle.tfontWideChars) != 0)
                {
                    ushort code;
                    code = GetWord();
                    tmpGlyphInfo.piCodeTable[i] = code;
                }
                else
                {
                    byte code;
                    code = GetByte();
                    tmpGlyphInfo.piCodeTable[i] = code;
                }
            }
            tmpGlyphInfo.bWideCodes = !((info & (int)FontStyle.tfontWideChars) == 0);
            m_glyphInfo[id] = tmpGlyphInfo;
        }

        /// <summary>
        /// Returns false at a zero flags byte, which ends the text records. A byte with the top bit
        /// set is a style record: font, color (RGB, plus alpha for DefineText2), x, y and height,
        /// each only if its flag is present. Otherwise the byte is a glyph count (1 to 127).
        /// yOffset and indexPos are passed by value, so changes here do not reach the caller.
        /// </summary>
        private Boolean ParseTextRecord(int nGlyphBits, int nAdvanceBits, ref GlyphInfo glyphInfo, int indexPos, int yOffset, bool hasAlpha)
        {
            byte flags;
            flags = GetByte();

            if (flags == 0)
            {
                return false;
            }
            if ((flags & 0x80) != 0)
            {       // TextRecordType reserved bit = 1

                if ((flags & (int)TextChunk.tflagsFont) != 0)
                {
                    long nFontID;
                    nFontID = GetWord();

                    if (m_glyphInfo.ContainsKey((ushort)nFontID))
                    {
                        // glyphInfo is a ref parameter, so the chosen font stays in effect for
                        // later glyph records of the same DefineText.
                        glyphInfo = m_glyphInfo[(ushort)nFontID];
                    }
                }
                if ((flags & (int)TextChunk.tflagsColor) != 0)
                {
                    int nRed, nGreen, nBlue;
                    nRed = GetByte();
                    nGreen = GetByte();
                    nBlue = GetByte();
                    if (hasAlpha)
                    {
                        int nTransparency = GetByte();
                    }
                }

                if ((flags & (int)TextChunk.tflagsX) != 0)
                {
                    long codXCoord;
                    codXCoord = GetWord();
                }

                if ((flags & (int)TextChunk.tflagsY) != 0)
                {
                    long nYCoord;
                    nYCoord = GetWord();
                    yOffset = (int)nYCoord;
                }

                if ((flags & (int)TextChunk.tflagsHeight) != 0)
                {
                    long nFontHeight;
                    nFontHeight = GetWord();
                }
            }
            else if (flags > 0)
            {
                int todoGlyphs = flags;


                //
                //  Print the characters
                //

                InitBits();
                // Each glyph is an index of nGlyphBits followed by an advance of nAdvanceBits.
                // InitBits makes the run start on a byte boundary, and the next byte read drops
                // its padding.
                for (int iGlyph = 0; iGlyph < todoGlyphs; iGlyph++)
                {
                    int glyph = (int)GetBits(nGlyphBits);
                    GetBits(nAdvanceBits);	// ignore text advance

                    if (glyphInfo.piCodeTable != null)
                    {
                        ushort chcode = glyphInfo.piCodeTable[glyph];
                        // From version 6 on, the code is written as one 16-bit char. Earlier
                        // versions write the high byte (if any) and then the low byte, each
                        // through PutByte. Glyph text has no line break, so consecutive runs share
                        // a line.
                        if (m_fileVersion >= 6)
                        {
                            m_outputWriter.Write((char)chcode);
                            m_outputWriter.Flush();
                        }
                        else
                        {
                            if (chcode > 0xff)
                            {
                                PutByte((byte)((chcode >> 8) & 0xff));
                            }
                            PutByte((byte)(chcode & 0xff));


                        }
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Reads the id, bounds, matrix and the two bit widths, then consumes text records until
        /// the end record. Until a style record selects a font, glyphs use the m_glyphInfo entry
        /// under this tag's own id, or an empty GlyphInfo that prints nothing. With m_dumpText
        /// false no records are read; ParseTags still jumps past the tag.
        /// </summary>
        private void ParseDefineText(bool isDefineText2)
        {
            ushort id = GetWord();

            swf_SRECT rect = new swf_SRECT();
            GetRect(ref rect);

            swf_MATRIX mat = new swf_MATRIX();
            GetMatrix(ref mat);

            /*
               For example, when defining font whose glyph consists of 10x10 pixel-box,
               nGlyphBits=3, nAdvanceBits=5. nGlyphBits depends on # of glyphs
               and nAdvanceBits depends on glyph size.
            */
            int nGlyphBits, nAdvanceBits;
            nGlyphBits = GetByte();
            nAdvanceBits = GetByte();

            Boolean fEnd = true;
            GlyphInfo glyphInfo;
            glyphInfo = new GlyphInfo();
            if (m_glyphInfo.ContainsKey(id))
            {
                glyphInfo = m_glyphInfo[id];
            }
            int indexPos = 0;
            int yOffset = 0;
            if (m_dumpText)
            {
                do
                {
                    fEnd = ParseTextRecord(nGlyphBits, nAdvanceBits, ref glyphInfo, indexPos, yOffset, isDefineText2);
                }
                while (fEnd);
            }
        }

        /// <summary>
        /// For password fields nothing after the flags is read, so their text is never output.
        /// Otherwise the optional font, color, max-length and layout fields come in that order,
        /// then the variable name, which is always present. HTML initial text goes through
        /// PutString whatever m_dumpText is; plain text goes through PrintParagraph.
        /// </summary>
        private void ParseDefineEditText()
        {
            uint id = GetWord();

            swf_SRECT rect = new swf_SRECT();
            GetRect(ref rect);

            ushort nFlags = GetWord();
            if ((nFlags & (int)EditText.seditTextFlagsPassword) != 0)
            {
            }

            else
            {
                if ((nFlags & (int)EditText.seditTextFlagsHasFont) != 0)
                {
                    ushort nFontID = GetWord();
                    ushort nFontHeight = GetWord();
                }

                if ((nFlags & (int)EditText.seditTextFlagsHasTextColor) != 0)
                {
                    uint color = GetColor(true);
                }

                if ((nFlags & (int)EditText.seditTextFlagsHasMaxLength) != 0)
                {
                    int nMaxLen = GetWord();
                }

                if ((nFlags & (int)EditText.seditTextFlagsHasLayout) != 0)
                {
                    int align = GetByte();
                    ushort nLeftMargin = GetWord();
                    ushort nRightMargin = GetWord();
                    ushort nIndent = GetWord();
                    ushort nLeading = GetWord();
                }

                string variableName;
                variableName = GetString();

                if ((nFlags & (int)EditText.seditTextFlagsHasText) != 0)
                {
                    string initString;
                    initString = GetString();
                    if ((nFlags & (int)EditText.seditTextFlagsHTML) != 0)
                    {
                        PutString(initString);
                    }
                    else
                    {
                        PrintParagraph(initString);
                    }
                }
            }
        }

        /// <summary>
        /// The 16-bit word holds the flag bits tested below. The font name is skipped by its length
        /// byte. Offsets in the offset table, and the code table offset after them, are relative to
        /// nTableStart, the start of that table. With zero glyphs the code goes straight to the
        /// layout block.
        /// </summary>
        private void ParseDefineFont2()
        {
            ushort id = GetWord();
            ushort nFlag = GetWord();
            uint nFontNameLen = GetByte();
            SkipBytes(nFontNameLen);

            uint nGlyphs = GetWord();

            uint nTableStart;
            nTableStart = m_filePos;
            if (nGlyphs != 0)
            {
                // 
                // we're indeed interested in code table only.
                uint[] offsetTable = new uint[nGlyphs];

                int i;
                for (i = 0; i < nGlyphs; i++)
                {
                    // The wide-offsets flag makes every offset, including the code table offset,
                    // 32 bits instead of 16.
                    if ((nFlag & (int)TemplateText.sfontFlagsWideOffsets) != 0)
                    {       // wideOffsets
                        offsetTable[i] = GetDWord();
                    }
                    else
                    {
                        offsetTable[i] = GetWord();
                    }
                }

                // Last offset is code table offset
                uint codeOffset = 0;
                if ((nFlag & (int)TemplateText.sfontFlagsWideOffsets) != 0)
                {
                    codeOffset = GetDWord();
                }
                else
                {
                    codeOffset = GetWord();
                }

                // Glyph shapes are parsed only to find where they end, which is checked against
                // the code table offset below.
                for (i = 0; i < nGlyphs; i++)
                {
                    m_filePos = nTableStart + offsetTable[i];
                    InitBits();

                    m_nFillBits = (ushort)GetBits(4);
                    m_nLineBits = (ushort)GetBits(4);
                    int xLast = 0;
                    int yLast = 0;
                    bool fEnd = false;
                    while (!fEnd)
                    {
                        fEnd = ParseShapeRecord(ref xLast, ref yLast, false);
                    }
                }

                // check ...
                if (m_filePos != (nTableStart + codeOffset))
                    return;				// inconsistent (?)

                // is this glyph font?
                GlyphInfo glyphInfo = new GlyphInfo();
                glyphInfo.iGlyphCount = (int)nGlyphs;

                // The entry is added before piCodeTable is filled. Because GlyphInfo is a struct,
                // the store at the end of this block is what puts the code table into the
                // dictionary.
                m_glyphInfo.Add(id, glyphInfo);

                glyphInfo.piCodeTable = new ushort[nGlyphs];
                m_filePos = nTableStart + codeOffset;
                for (i = 0; i < nGlyphs; i++)
                {
                    // The wide-codes flag makes each code 16 bits; it also sets the width of
                    // kerning pair codes below.
                    if ((nFlag & (int)TemplateText.sfontFlagsWideCodes) != 0)
                    {       // wideCodes
                        ushort codes = GetWord();
                        glyphInfo.piCodeTable[i] = codes;
                    }
                    else
                    {
                        byte code = GetByte();
                        glyphInfo.piCodeTable[i] = code;
                    }
                }
                glyphInfo.bWideCodes = !((nFlag & (int)TemplateText.sfontFlagsWideCodes) == 0);
                m_glyphInfo[id] = glyphInfo;
            }

            // Layout data is ascent, descent, leading, a 16-bit advance per glyph, a bounds
            // rectangle per glyph, then kerning pairs; all of it is read only to move the cursor.
            // Each GetRect starts with InitBits, so each rectangle begins on a fresh byte.
            if ((nFlag & (int)TemplateText.sfontFlagsHasLayout) != 0)
            {       // hasLayout
                short ascent = (short)GetWord();
                short descent = (short)GetWord();
                short leading = (short)GetWord();

                SkipBytes((uint)(nGlyphs * 2));	// advance table, skip it...
                int i;
                for (i = 0; i < nGlyphs; i++)
                {
                    swf_SRECT advance = new swf_SRECT();
                    GetRect(ref advance);
                }
                ushort nKerningPairs = GetWord();

                for (i = 0; i < nKerningPairs; i++)
                {
                    ushort a, b;
                    if ((nFlag & (int)TemplateText.sfontFlagsWideCodes) != 0)
                    {
                        a = GetWord();
                        b = GetWord();
                    }
                    else
                    {
                        a = GetByte();
                        b = GetByte();
                    }
                    ushort adjust = GetWord();
                }
            }
        }

        /// <summary>
        /// DefineText2 is DefineText with an alpha byte in its color fields.
        /// </summary>
        private void ParseDefineText2()
        {
            ParseDefineText(true);
        }

        /// <summary>
        /// The sprite id comes first and the action bytecode after it.
        /// </summary>
        private void ParseDoInitAction()
        {
            uint nSpriteID = GetWord();
            ParseDoAction(false);
        }

        /// <summary>
        /// For a sprite, the id and frame count are read and the nested tags that follow are parsed
        /// from there up to the sprite's End tag. The top level rewinds to m_fileStart instead.
        /// tabs only grows by one per nesting level and is passed on.
        /// </summary>
        private void ParseTags(bool sprite, uint tabs)
        {
            uint spriteID, numFrames;

            if (true == sprite)
            {
                spriteID = GetWord();		// sprite id
                numFrames = GetWord();		// frame count
            }
            else
            {
                m_filePos = m_fileStart;
            }

            bool fEnd = false;
            while (!fEnd)
            {
                ushort tag;
                tag = GetTag();

                uint nNextTag;
                // Kept locally because parsers overwrite m_tagEnd: ParsePlaceObject2 calls GetTag,
                // and a nested sprite parses its own tags.
                nNextTag = m_tagEnd;

                switch (tag)
                {
                    // Tag code 0 ends the current tag list, either the movie's or a sprite's.
                    case (int)Tag.stagEnd:
                        //
                        // End of File
                        fEnd = true;
                        break;

                    case (int)Tag.stagPlaceObject2:
                        ParsePlaceObject2();
                        break;

                    case (int)Tag.stagDoAction:
                        ParseDoAction(false);
                        break;

                    case (int)Tag.stagDefineButton:
                        ParseDefineButton();
                        break;

                    case (int)Tag.stagDefineButton2:
                        ParseDefineButton2();
                        break;

                    case (int)Tag.stagDefineFont:
                        ParseDefineFont();
                        break;

                    case (int)Tag.stagDefineFontInfo:
                        ParseDefineFontInfo(false);
                        break;

                    case (int)Tag.stagDefineText:
                        ParseDefineText(false);
                        break;

                    case (int)Tag.stagDefineText2:
                        ParseDefineText2();
                        break;
                    
                    case (int)Tag.stagDefineEditText:
                        ParseDefineEditText();
                        break;

                    case (int)Tag.stagDefineSprite:
                        ParseTags(true, (tabs + 1));
                        break;
                    
                    case (int)Tag.stagDefineFont2:
                        ParseDefineFont2();
                        break;

                    case (int)Tag.stagDefineFontInfo2:
                        ParseDefineFontInfo(true);
                        break;

                    case (int)Tag.stagDoInitAction:
                        ParseDoInitAction();
                        break;
                    
                    // Tags without a parser are skipped by the jump to nNextTag below.
                    default:
                        break;
                }

                // Jumping to the saved end offset means a parser that reads more or less than the
                // tag body does not shift the following tags. After a sprite, this is the end of
                // the whole DefineSprite tag.
                m_filePos = nNextTag;
            }	// end of while (fEnd)
        }

        /// <summary>
        /// Reads and checks the 8-byte header: a 3-byte signature, a version byte and a
        /// little-endian 32-bit total length that includes the header. It then fills m_fileBuf,
        /// parses the movie header and tags, and resets the cursor, size, version and bit state.
        /// Header errors throw; read and inflate failures make it return false.
        /// </summary>
        private Boolean ConvertSwf2Html()
        {
            byte[] header = new byte[8];
            Boolean bRes = true;
            Boolean fCompressed = false;

            // Drops any buffer kept from an earlier conversion.
            if (m_fileBuf != null)
            {
                m_fileBuf = null;
                m_fileSize = 0;
            }

            if (bRes)
            {
                if (ReadInput(header, 8) != 8)
                {
                    bRes = false;
                    throw new Exception("Flash file cannot be read");
                }
            }

            // check the "signature"; "FWS" or "CWS"
            //	all other values are illegal and the file should not be processed
            if (bRes)
            {

                if ((header[0] != 'F') || (header[1] != 'W') || (header[2] != 'S'))
                { /* not plain SWF */
                    if ((header[0] != 'C') || (header[1] != 'W') || (header[2] != 'S'))
                    {
                        bRes = false;
                        throw new Exception("error: Illegal Header - not a Macromedia Flash File");
                    }
                    else
                    {
                        fCompressed = true;
                        // The version byte sits at header[3] for both signatures.
                        m_fileVersion = header[3];
                    }
                }
                else
                {
                    m_fileVersion = header[3];
                }
            }

            if (bRes)
            {
                // Little-endian, as in GetDWord: bytes 0x10 0x27 0x00 0x00 declare 10000 bytes.
                m_fileSize = ((uint)header[4] | ((uint)header[5] << 8) | ((uint)header[6] << 16) | ((uint)header[7] << 24));
                if (m_fileSize < 8)
                {
                    bRes = false;
                    throw new Exception("error: file size is too short");
                }
            }

            if (bRes && !fCompressed)
            {
                if (m_fileSize > m_inputFile.Length)
                {
                    // the header claims more data than the input holds
                    bRes = false;
                }
                else
                {
                    // The buffer has the declared size; the header is copied into its first 8
                    // bytes below.
                    m_fileBuf = new byte[m_fileSize];
                    if (m_fileBuf == null)
                    {
                        bRes = false;
                    }
                }
            }

            //
            // read entire contents
            if (bRes)
            {
                if (fCompressed)
                {
                    // For CWS, everything after the 8-byte header is compressed. The declared size
                    // counts the inflated movie including the header.
                    byte[] inflateBuf = new byte[(uint)m_inputFile.Length - 8];
                    int res;
                    res = ReadInput(inflateBuf, (int)m_inputFile.Length - 8);

                    uint rawSize = m_fileSize - 8;
                    MemoryStream ms = new MemoryStream(inflateBuf);
                    InflaterInputStream infStream = new InflaterInputStream(ms, new ICSharpCode.SharpZipLib.Zip.Compression.Inflater(), (int)m_inputFile.Length - 8);

                    // inflate up to the declared size, growing only with the data actually produced
                    MemoryStream inflated = new MemoryStream();
                    // The header is written first, so offsets in the inflated buffer match an
                    // uncompressed file.
                    inflated.Write(header, 0, 8);
                    byte[] chunk = new byte[4096];
                    uint remaining = rawSize;
                    while (remaining > 0)
                    {
                        // Inflates at most the declared size minus 8, in 4096-byte chunks. With
                        // 10000 bytes to go, the reads ask for 4096, 4096 and 1808. The loop also
                        // stops early when the inflater yields no more data.
                        int nRead = infStream.Read(chunk, 0, (int)Math.Min((uint)chunk.Length, remaining));
                        if (nRead <= 0)
                            break;
                        inflated.Write(chunk, 0, nRead);
                        remaining -= (uint)nRead;
                    }

                    if (inflated.Length <= 8)
                    {
                        bRes = false;
                    }

                    m_fileBuf = inflated.ToArray();
                    // From here on, the size is the number of bytes actually produced, which may
                    // be less than declared.
                    m_fileSize = (uint)m_fileBuf.Length;
                    
                    inflateBuf = null;
                }
                else
                {
                    header.CopyTo(m_fileBuf, 0);
                    // ReadInput with three arguments takes the count before the offset. A single
                    // Stream.Read that returns fewer bytes than asked also counts as failure.
                    if (ReadInput(m_fileBuf, (int)m_fileSize - 8, 8) != m_fileSize - 8)
                    {
                        bRes = false;
                    }
                }
            }

            if (bRes)
            {
                swf_SRECT r = new swf_SRECT();

                // The frame rectangle follows the 8-byte header directly.
                m_filePos = 8; /* start of frame rectangle */

                GetRect(ref r);
                // The frame rate is 8.8 fixed point; shifting right by 8 keeps the whole part, so
                // 0x1800 becomes 24.
                uint nFrameRate = GetWord();
                ushort numFrames = GetWord();

                /* numInits = numFrames = movie size, really not used */
                nFrameRate = nFrameRate >> 8;	/* frame rate */

                //
                // start parsing tags
                m_fileStart = m_filePos;
                // ParseTags reads up to the End tag; all output is written during this call.
                ParseTags(false, 0);
            }
            // The movie buffer is released whether or not parsing ran.
            if (m_fileBuf != null)
            {
                m_fileBuf = null;
            }

            m_filePos = 0;
            m_fileSize = 0;
            m_fileStart = 0;
            m_fileVersion = 0;
            m_bitPos = 0;
            m_bitBuf = 0;

            return bRes;
        }
        /// <summary>
        /// Reads into the start of buffer from the stream's current position.
        /// </summary>
        private int ReadInput(byte[] buffer, int count)
        {
            return m_inputFile.Read(buffer, 0, count);
        }

        /// <summary>
        /// The parameters are count then offset, the reverse of Stream.Read's order.
        /// </summary>
        private int ReadInput(byte[] buffer, int count, int offset)
        {
            return m_inputFile.Read(buffer, offset, count);
        }

        /// <summary>
        /// Same cleanup as PrintString, but not gated by m_dumpText; used for HTML edit-field text.
        /// </summary>
        private void PutString(string str)
        {
            // remove newlines
            str = str.Replace("\r\n", "");
            str = str.Replace("\n", "");
            str = str.Replace("\r", "");
            str = str.Replace("\0", "");

            m_outputWriter.WriteLine(str);
            m_outputWriter.Flush();
        }
        
        /// <summary>
        /// Writes the byte as a char with the same value and no line break. The writer's encoding
        /// decides the bytes in the file.
        /// </summary>
        private void PutByte(byte ch)
        {
            m_outputWriter.Write((char)ch);
            m_outputWriter.Flush();
        }
    }
}
