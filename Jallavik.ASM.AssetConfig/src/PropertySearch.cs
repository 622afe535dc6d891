/*
 * Translates an array of metadata filters into a SQL WHERE fragment, one AND-prefixed clause per
 * filter, joined in array order. GetCommand maps each filter name to an enSearchMeta value through
 * DataUtil.StringToEnum and picks a rendering for it. Text fields become CONTAINS or NOT CONTAINS
 * full-text predicates. Numeric fields and date fields go through MakeWhereString, after
 * FormatNumber or ConvertToFileTime turns the raw strings into SQL literals. Any other field is
 * typed on the fly by trying double, int, "TRUE" or date parses on its low and high values. The
 * class holds no state, so one instance can build any number of commands.
 */
using System;
using System.Globalization;


namespace Jallavik.ASM.AssetConfig
{
	/// <summary>
	/// Provides functions to convert Metadata Search into where clauses.
	/// </summary>
	public class PropertySearch
	{
		/// <summary>
		/// Create a PropertySearch instance.
		/// </summary>
		public PropertySearch() {}
		/// <summary>
		/// Creates a where clause based on the metadata specified.
		/// </summary>
		/// <param name="metadata">the metadata to base the where clause on</param>
		/// <returns>a sql where clause, or an empty string when no metadata is given</returns>
		public virtual string GetCommand(SearchMetaData[] metadata)
		{
			// A null array yields an empty string, the same result as an array whose filters all
			// produce no clause. The elements themselves must be non-null, because each is
			// dereferenced without a check.
			if(metadata != null)
			{
				// Clauses are appended in array order, and each starts with " AND". The result has
				// no leading condition of its own, so it must follow an existing condition in the
				// caller's WHERE clause.
				string command = "";
				for (int index = 0; index < metadata.Length; index++)
				{
					// The fragment is reset for every element, so a filter that matches no case
					// below contributes nothing rather than repeating the previous clause.
					string retVal = "";
					int intVal;
					double dblVal;
					// These paired bounds are used only by the two range comparisons in the
					// default branch.
					int intLoBetVal, intHiBetVal;      // additional variables to complete between functionality of integers
					double dblLoBetVal, dblHiBetVal;      // additional variables to complete between functionality of doubles
					DateTime dteLoBetVal, dteHiBetVal;     // additional variables to complete between functionality of dates

					// The filter name is matched against the enSearchMeta names. When no enum
					// value comes back, the filter is skipped entirely.
					object valueObj = DataUtil.StringToEnum(typeof(enSearchMeta), metadata[index].MetaDataName);
					if (valueObj == null)
					{
						retVal = "";
					}
					else
					{
						// Each named case fixes both the column and the value type. Text columns
						// use only the low value, while numeric and date columns may also use the
						// high value for ranges.
						switch ((enSearchMeta)valueObj)
						{
							case enSearchMeta.docTitle:
								// For text columns, notEquals is the only comparison that changes
								// the output. Every other comparison type, including the range
								// types, produces a positive CONTAINS on the low value. For
								// example, a docTitle filter with the value O'Brien renders as AND
								// CONTAINS(DocTitle, '"O''Brien"').
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocTitle, '\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								else
									retVal = " AND CONTAINS(DocTitle, '\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								break;
							case enSearchMeta.docKeyWords:
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocKeyWords,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								else
									retVal = " AND CONTAINS(DocKeyWords,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								break;
							case enSearchMeta.docComments:
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocComments,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								else
									retVal = " AND CONTAINS(DocComments,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								break;
							case enSearchMeta.docRevNumber:
								// Both bounds are normalised by FormatNumber before being placed
								// in the clause, so an unparseable value reaches SQL as NULL
								// rather than as raw text.
								retVal = this.MakeWhereString(" DocRevNumber ", metadata[index].CompareType, FormatNumber(metadata[index].MetaDataLowValue), FormatNumber(metadata[index].MetaDataHighValue));
								break;
							case enSearchMeta.docSubject:
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocSubject,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								else
									retVal = " AND CONTAINS(DocSubject,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								break;
							case enSearchMeta.size:
								// For example, the filter Size greaterThan "1e3" becomes
								// FormatNumber "1000", which renders as " AND ( Size  > 1000)".
								// The doubled space comes from the padded column name.
								retVal = this.MakeWhereString(" Size ", metadata[index].CompareType, FormatNumber(metadata[index].MetaDataLowValue), FormatNumber(metadata[index].MetaDataHighValue));
								break;
							case enSearchMeta.write:
								// Date columns are converted to quoted invariant timestamps. An
								// empty bound becomes an empty string, and an unparseable bound
								// becomes the literal NULL.
								retVal = this.MakeWhereString(" Write ", metadata[index].CompareType, this.ConvertToFileTime(metadata[index].MetaDataLowValue), this.ConvertToFileTime(metadata[index].MetaDataHighValue));
								break;
							case enSearchMeta.docPartTitles:
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocPartTitles,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								else
									retVal = " AND CONTAINS(DocPartTitles,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								break;
							case enSearchMeta.docAppName:
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocAppName,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								else
									retVal = " AND CONTAINS(DocAppName,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								break;
							case enSearchMeta.docAuthor:
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocAuthor,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								else
									retVal = " AND CONTAINS(DocAuthor,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								break;
							case enSearchMeta.docCompany:
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocCompany,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								else
									retVal = " AND CONTAINS(DocCompany,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								break;
							case enSearchMeta.docLastAuthor:
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocLastAuthor,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								else
									retVal = " AND CONTAINS(DocLastAuthor,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								break;
							case enSearchMeta.docManager:
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocManager,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								else
									retVal = " AND CONTAINS(DocManager,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
								break;
							case enSearchMeta.create:
								retVal = this.MakeWhereString(" Create ", metadata[index].CompareType, this.ConvertToFileTime(metadata[index].MetaDataLowValue), this.ConvertToFileTime(metadata[index].MetaDataHighValue));
								break;
							case enSearchMeta.docNoteCount:
								retVal = this.MakeWhereString(" DocNoteCount ", metadata[index].CompareType, FormatNumber(metadata[index].MetaDataLowValue), FormatNumber(metadata[index].MetaDataHighValue));
								break;
							case enSearchMeta.docHiddenCount:
								retVal = this.MakeWhereString(" DocHiddenCount ", metadata[index].CompareType, FormatNumber(metadata[index].MetaDataLowValue), FormatNumber(metadata[index].MetaDataHighValue));
								break;
							case enSearchMeta.docPageCount:
								retVal = this.MakeWhereString(" DocPageCount ", metadata[index].CompareType, FormatNumber(metadata[index].MetaDataLowValue), FormatNumber(metadata[index].MetaDataHighValue));
								break;
							case enSearchMeta.docParaCount:
								retVal = this.MakeWhereString(" DocParaCount ", metadata[index].CompareType, FormatNumber(metadata[index].MetaDataLowValue), FormatNumber(metadata[index].MetaDataHighValue));
								break;
							case enSearchMeta.docSlideCount:
								retVal = this.MakeWhereString(" DocSlideCount ", metadata[index].CompareType, FormatNumber(metadata[index].MetaDataLowValue), FormatNumber(metadata[index].MetaDataHighValue));
								break;
							case enSearchMeta.docTemplate:
								if (metadata[index].CompareType == enComparision.notEquals)
									retVal = " AND NOT CONTAINS(DocTemplate,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"') ";
								else
									retVal = " AND CONTAINS(DocTemplate,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"') ";
								break;
							case enSearchMeta.docWordCount:
								retVal = this.MakeWhereString(" DocWordCount ", metadata[index].CompareType, FormatNumber(metadata[index].MetaDataLowValue), FormatNumber(metadata[index].MetaDataHighValue));
								break;
							case enSearchMeta.access:
								retVal = this.MakeWhereString(" Access ", metadata[index].CompareType, this.ConvertToFileTime(metadata[index].MetaDataLowValue), this.ConvertToFileTime(metadata[index].MetaDataHighValue));
								break;
							// The default branch covers enSearchMeta values without a case above.
							// Here the raw filter name is used as the column, and the value type
							// is inferred by trying a double parse first, then an int parse, then
							// the exact string "TRUE".
							default:
							{
								// switch for any other type
								switch (metadata[index].CompareType)
								{
									case enComparision.Equals:
										// The double parse uses the invariant culture, so "2.50"
										// parses and is written back out as 2.5.
										if (double.TryParse(metadata[index].MetaDataLowValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " = " + dblVal.ToString(CultureInfo.InvariantCulture) + ")";
										}
										else if (int.TryParse(metadata[index].MetaDataLowValue, out intVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " = " + intVal + ")";
										}
										else if (metadata[index].MetaDataLowValue == "TRUE")
											retVal = " AND ( " + metadata[index].MetaDataName + " = " + metadata[index].MetaDataLowValue + ")";
										else
											retVal = " AND CONTAINS( " + metadata[index].MetaDataName + " ,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
										break;
									// For the ordering comparisons, a low value that parses as
									// neither double nor int leaves the fragment empty, and the
									// filter is silently dropped.
									case enComparision.greaterThan:
										if (double.TryParse(metadata[index].MetaDataLowValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " > " + dblVal.ToString(CultureInfo.InvariantCulture) + ")";
										}
										else if (int.TryParse(metadata[index].MetaDataLowValue, out intVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " > " + intVal + ")";
										}
										break;
									case enComparision.greaterThanEquals:
										if (double.TryParse(metadata[index].MetaDataLowValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " >= " + dblVal.ToString(CultureInfo.InvariantCulture) + ")";
										}
										else if (int.TryParse(metadata[index].MetaDataLowValue, out intVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " >= " + intVal + ")";
										}
										break;
									case enComparision.lessThan:
										if (double.TryParse(metadata[index].MetaDataLowValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " < " + dblVal.ToString(CultureInfo.InvariantCulture) + ")";
										}
										else if (int.TryParse(metadata[index].MetaDataLowValue, out intVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " < " + intVal + ")";
										}
										break;
									case enComparision.lessThanEquals:
										if (double.TryParse(metadata[index].MetaDataLowValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " <= " + dblVal.ToString(CultureInfo.InvariantCulture) + ")";
										}
										else if (int.TryParse(metadata[index].MetaDataLowValue, out intVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " <= " + intVal + ")";
										}
										break;
									// This range has exclusive bounds. Both the low and the high
									// value must parse as the same type; otherwise no clause is
									// produced.
									case enComparision.lessThanGreaterThan:
										if (double.TryParse(metadata[index].MetaDataLowValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblLoBetVal) && double.TryParse(metadata[index].MetaDataHighValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblHiBetVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " > " + dblLoBetVal.ToString(CultureInfo.InvariantCulture) + " AND " + metadata[index].MetaDataName + " < " + dblHiBetVal.ToString(CultureInfo.InvariantCulture) + ")";
										}
										else if (int.TryParse(metadata[index].MetaDataLowValue, out intLoBetVal) && int.TryParse(metadata[index].MetaDataHighValue, out intHiBetVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " > " + intLoBetVal + " AND " + metadata[index].MetaDataName + " < " + intHiBetVal + ")";
										}
										break;
									// This range has inclusive bounds and is the only default
									// comparison that also accepts dates. Dates are tried last,
									// after the double and int parses have failed.
									case enComparision.lessThanOrGreaterThanEquals:
										if (double.TryParse(metadata[index].MetaDataLowValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblLoBetVal) && double.TryParse(metadata[index].MetaDataHighValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblHiBetVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " >= " + dblLoBetVal.ToString(CultureInfo.InvariantCulture) + " AND " + metadata[index].MetaDataName + " <= " + dblHiBetVal.ToString(CultureInfo.InvariantCulture) + ")";
										}
										else if (int.TryParse(metadata[index].MetaDataLowValue, out intLoBetVal) && int.TryParse(metadata[index].MetaDataHighValue, out intHiBetVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " >= " + intLoBetVal + " AND " + metadata[index].MetaDataName + " <= " + intHiBetVal + ")";
										}
										else if (DateTime.TryParse(metadata[index].MetaDataLowValue, out dteLoBetVal) && DateTime.TryParse(metadata[index].MetaDataHighValue, out dteHiBetVal))
										{
											// Dates are written as year/month/day with no zero
											// padding and no time part. Any time of day in the
											// inputs is dropped.
											retVal = " AND ( " + metadata[index].MetaDataName + " >= '" + dteLoBetVal.Year.ToString() + "/" + dteLoBetVal.Month + "/" + dteLoBetVal.Day.ToString() +
												"' AND " + metadata[index].MetaDataName + " <= '" + dteHiBetVal.Year.ToString() + "/" + dteHiBetVal.Month + "/" + dteHiBetVal.Day.ToString() + "')";
										}
										break;
									case enComparision.notEquals:
										if (double.TryParse(metadata[index].MetaDataLowValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " != " + dblVal.ToString(CultureInfo.InvariantCulture) + ")";
										}
										else if (int.TryParse(metadata[index].MetaDataLowValue, out intVal))
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " != " + intVal + ")";
										}
										else if (metadata[index].MetaDataLowValue == "TRUE")
										{
											retVal = " AND ( " + metadata[index].MetaDataName + " = " + "FALSE" + ")";
										}
										else
											retVal = " AND NOT CONTAINS( " + metadata[index].MetaDataName + " ,'\"" + EscapeLiteral(metadata[index].MetaDataLowValue) + "\"')";
										break;
								}
								break;
							}// switch for any other type
						}
					}
					// A filter whose case set nothing appends an empty string, so skipped filters
					// leave no trace in the command.
					command += retVal;
				}
				return command;
			}
			else
				return "";
		}

		/// <summary>
		/// Builds one parenthesised comparison for a padded column name and preformatted literals.
		/// textHigh is read only by the two range comparisons.
		/// </summary>
		private string MakeWhereString(string param, enComparision comp, string textLow, string textHigh)
		{
			string retVal = "";

			// A comparison type not listed here returns an empty string, which drops the filter.
			switch (comp)
			{
				case enComparision.Equals:
					retVal = " AND (" + param + " = " + textLow + ")";
					break;
				case enComparision.greaterThan:
					retVal = " AND (" + param + " > " + textLow + ")";
					break;
				case enComparision.greaterThanEquals:
					retVal = " AND (" + param + " >= " + textLow + ")";
					break;
				case enComparision.lessThan:
					retVal = " AND (" + param + " < " + textLow + ")";
					break;
				case enComparision.lessThanEquals:
					retVal = " AND (" + param + " <= " + textLow + ")";
					break;
				// Exclusive range: for the bounds 1 and 10, this gives ( col > 1 AND col < 10).
				case enComparision.lessThanGreaterThan:
					retVal = " AND (" + param + " > " + textLow + " AND " + param + " < " + textHigh + ")";
					break;
				// Inclusive range: the same bounds 1 and 10 give ( col >= 1 AND col <= 10).
				case enComparision.lessThanOrGreaterThanEquals:
					retVal = " AND (" + param + " >= " + textLow + " AND " + param + " <= " + textHigh + ")";
					break;
				case enComparision.notEquals:
					retVal = " AND (" + param + " != " + textLow + ")";
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Turns a date string into a quoted SQL literal in the fixed invariant pattern yyyy/MM/dd
		/// HH:mm:ss.
		/// </summary>
		private string ConvertToFileTime(string dateTime)
		{
			string retVal = "";
			// Null or empty input returns an empty string, not NULL, so the surrounding clause is
			// left with nothing after the operator.
			if(!string.IsNullOrEmpty(dateTime))
			{
				try
				{
					// Parsing uses the current culture, but formatting uses the invariant format,
					// so the output layout does not depend on locale.
					retVal = "'" + DateTime.Parse(dateTime).ToString(@"yyyy/MM/dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo) + "'";
				}
				catch
				{
					// A parse failure is reported as the SQL keyword NULL instead of an exception.
					return "NULL";
				}
			}
			return retVal;
		}

		/// <summary>
		/// Turns a number string into a SQL numeric literal, or into NULL when the string cannot be
		/// used.
		/// </summary>
		private static string FormatNumber(string value)
		{
			double number;
			// The string "NaN" and infinities parse as doubles under the invariant culture, so
			// they are rejected explicitly. The "R" format round-trips the value, so "0.1" stays
			// 0.1.
			if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
				&& !double.IsNaN(number) && !double.IsInfinity(number))
				return number.ToString("R", CultureInfo.InvariantCulture);
			// Null, empty and non-numeric strings all end here.
			return "NULL";
		}

		/// <summary>
		/// Doubles every single quote so that the value stays inside one SQL string literal. For
		/// example, O'Brien becomes O''Brien.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			// A null value is returned unchanged, and concatenating null into the clause adds
			// nothing, so CONTAINS receives an empty quoted phrase.
			return value == null ? value : value.Replace("'", "''");
		}
	}
}
