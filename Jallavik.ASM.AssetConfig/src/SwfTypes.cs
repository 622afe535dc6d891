/*
 * Declares value types and numeric codes named after SWF file-format records: three plain structs
 * of integer fields and several enums whose members have explicit values. The structs hold no
 * logic. Language, Tag and PushType act as exclusive codes. The other enums are single-bit masks,
 * combined with OR and tested with AND.
 */
using System.Web;

using ICSharpCode.SharpZipLib.Zip;

namespace Jallavik.ASM.AssetConfig
{
	#region swf_MATRIX

	/// <summary>
	/// Because this is a struct, assigning or passing it copies all six fields, and a default
	/// instance has every field zero.
	/// </summary>
	internal struct swf_MATRIX
	{
		public int a;	
		public int b;	
		public int c;	
		public int d;	
		public int tx;	
		public int ty;	
	}

	#endregion

	#region swf_SRECT

	internal struct swf_SRECT
	{
		public int xmin;
		public int xmax;
		public int ymin;
		public int ymax;
	}

	#endregion

	#region swf_CXFORM
	/// <summary>
	/// Holds eight 16-bit fields, unlike the int fields of the other two structs.
	/// </summary>
	internal struct swf_CXFORM
	{
		public short aa;
		public short ab;
		public short ra;
		public short rb;
		public short ga;			
		public short gb;
		public short ba;
		public short bb;
	}
	#endregion

	#region Enums

	#region Language	
	internal enum Language
	{
		sLanguageMixed	=	0,
		sLanguageLatin	=	1,
		sLanguageJapanese	=	2,
		sLanguageKorean	=	3,
		sLanguageSimplifiedChinese	=	4,
		sLanguageTraditionalChinese	=	5
	}
	#endregion

	#region Tag
	/// <summary>
	/// Every member has an explicit value, so the declaration order, which puts 37 after 48, does
	/// not change any code.
	/// </summary>
	internal enum Tag	
	{
		stagEnd				=	0,	
		stagDefineButton	=	7,	
		stagDefineFont		=	10,	
		stagDefineText		=	11,	
		stagDoAction		=	12,	
		stagDefineFontInfo	=	13,	
		stagPlaceObject2	=	26,	
		stagDefineText2		=	33,
		stagDefineButton2	=	34,	
		stagDefineSprite	=	39,
		stagDefineTextFormat	=	42,
		stagDefineFont2		=	48,
		stagDefineEditText	=	37,
		stagDoInitAction	=	59,
		stagDefineFontInfo2	=	62
	}
	#endregion

	#region TemplateText
	/// <summary>
	/// Each member is one bit of a byte, 0x01 through 0x80, so a flags value of 0x05 means Bold
	/// plus WideCodes.
	/// </summary>
	internal enum TemplateText	: int
	{	
		sfontFlagsBold				=	0x01,
		sfontFlagsItalic			=	0x02,
		sfontFlagsWideCodes			=	0x04,
		sfontFlagsWideOffsets		=	0x08,
		sfontFlagsANSI				=	0x10,			// ANSI charset
		sfontFlagsUnicode			=	0x20,			// Unicode charset
		sfontFlagsShiftJIS			=	0x40,			// ShiftJIS Japanese charset
		sfontFlagsHasLayout			=	0x80
	}
	#endregion

	#region TextChunk
	internal enum TextChunk	: int
	{	
		tflagsX					=	0x01,
		tflagsY					=	0x02,
		tflagsColor				=	0x04,
		tflagsFont				=	0x08,
		tflagsHeight			=	0x08
	}
	#endregion

	#region PushType
	internal enum PushType	: int
	{
		kPushStringType = 0,
		kPushFloatType = 1,
		kPushnullType = 2,
		kPushUndefinedType = 3,
		kPushRegisterType = 4,
		kPushBooleanType = 5,
		kPushDoubleType = 6,
		kPushIntegerType = 7,
		kPushConstant8Type = 8,
		kPushConstant16Type = 9
	}
	#endregion

	#region PlaceObject
	internal enum PlaceObject
	{
		splaceMove	=	0x01,
		splaceCharacter	=	0x02,
		splaceMatrix	=	0x04,
		splaceColorTransform	=	0x08,
		splaceRatio	=	0x10,
		splaceName	=	0x20,
		splaceDefineClip	=	0x40,
		splaceDefineActions	=	0x80,
		/// <summary>
		/// This is the only mask above 0xFF, so a value carrying these flags needs at least 16
		/// bits.
		/// </summary>
		splaceCloneExternalSprite	=	0x0100
	}
	#endregion

	#region ShapeCharter
	internal enum ShapeCharter {
		eflagsMoveTo			=	0x01,
		eflagsFill0				=	0x02,
		eflagsFill1				=	0x04,
		eflagsLine				=	0x08,
		eflagsNewStyles			=	0x10,
		eflagsEnd				=	0x80
	}
	#endregion

	#endregion

	
}
