/*
 * Pulls the text between marker strings out of a document string, checks whether a short marker
 * pattern appears, reads attribute values and element text from XML loaded by location, and turns
 * duration strings into numbers. Every method is static and works only on its arguments, so there
 * is no shared state and no required call order. The substring search lives in the getHtmlElement
 * overloads; isExpressionExist builds on the out overload, and the overload without finalExprPos
 * forwards to the one with addPos. The three XML readers return false on bad input or any
 * exception and write into a Hashtable passed by ref.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Collections;
using System.Text.RegularExpressions;

namespace WebProcessor
{
    /// <summary>
    /// 웹 데이터를 파싱하기 위한 클래스
    /// </summary>
    public class WebParser
    {
        /// <summary>
        /// 공백 생성자
        /// </summary>
        public WebParser()
        {
        }

        /// <summary>
        /// 시작 문자열과 끝 문자열을 포함하는 위치를 regular expression으로 표현한 case에 HTML 요소 추출
        /// addPos : finalExpr에 addPos 만큼 더함
        /// </summary>
        /// <param name="htmlDoc"></param>
        /// <param name="startExpr"></param>
        /// <param name="finalExpr"></param>
        /// <param name="addPos"></param>
        /// <param name="htmlElement"></param>
        /// <param name="finalExprPos"></param>
        /// <returns></returns>
        public static bool getHtmlElement(string htmlDoc, string startExpr, string finalExpr, int addPos, ref string htmlElement, ref int finalExprPos)
        {
            // No argument checks come first: a null htmlDoc, or a null finalExpr where it is
            // needed, throws inside the try and ends as false. addPos extends the returned slice
            // past the start of the end marker, and a marker match counts only if addPos more
            // characters fit after the marker.
            try            
            {
                // Once startExpr matches at i, the inner loop returns as soon as it finds
                // finalExpr or runs out of room, so later occurrences of startExpr are never
                // tried.
                for (int i = 0; i < htmlDoc.Length; i++)
                {
                    if( startExpr == null )
                    {
                        for (int j = 0; j < htmlDoc.Length; j++)
                        {
                            // The window check fails once the marker plus addPos would run past
                            // the end, and the search then stops with false instead of trying
                            // smaller windows.
                            if (j + finalExpr.Length + addPos <= htmlDoc.Length)
                            {
                                if (htmlDoc.Substring(j, finalExpr.Length).Equals(finalExpr))
                                {
                                    // Without a start marker the slice begins at 0. For example,
                                    // "abc</b>xy" with finalExpr "</b>" and addPos 2 matches at j
                                    // = 3 (3 + 4 + 2 = 9 fits), giving "abc</" and finalExprPos 3.
                                    htmlElement = htmlDoc.Substring(0, j + addPos);
                                    finalExprPos = j;
                                    return true;
                                }
                            }
                            else
                            {
                                htmlElement = null;
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (i + startExpr.Length <= htmlDoc.Length)
                        {
                            if (htmlDoc.Substring(i, startExpr.Length).Equals(startExpr))
                            {
                                // With no end marker everything after the start marker is
                                // returned, and finalExprPos keeps the value the caller passed in.
                                if( finalExpr == null )
                                {
                                    htmlElement = htmlDoc.Substring(i + startExpr.Length, htmlDoc.Length - i - startExpr.Length);
                                    return true;
                                }
                                
                                for (int j = i + startExpr.Length; j < htmlDoc.Length; j++)
                                {
                                    if (j + finalExpr.Length + addPos <= htmlDoc.Length)
                                    {
                                        if (htmlDoc.Substring(j, finalExpr.Length).Equals(finalExpr))
                                        {
                                            // The slice starts right after startExpr. For
                                            // "<b>abc</b>" with "<b>", "</b>" and addPos 0: i = 0
                                            // and j = 6, so the result is Substring(3, 3) = "abc"
                                            // and finalExprPos is 6, the index of the end marker
                                            // itself.
                                            htmlElement = htmlDoc.Substring(i + startExpr.Length, j - i - startExpr.Length + addPos);
                                            finalExprPos = j;
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        htmlElement = null;
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // i has passed the last index where startExpr could fit, so the start
                            // marker is not in the document.
                            htmlElement = null;
                            return false;
                        }                  
                    }
                }
            }
            catch
            {
                // An exception returns false with htmlElement and finalExprPos still holding their
                // incoming values, since they are written only just before a return.
                return false;
            }

            // Reached when htmlDoc is empty, because the loop body then never runs.
            return false;
        }

        /// <summary>
        /// 시작 문자열과 끝 문자열을 포함하는 위치를 regular expression으로 표현한 case에 HTML 요소 추출
        /// addPos : finalExpr에 addPos 만큼 더함
        /// </summary>
        /// <param name="htmlDoc"></param>
        /// <param name="startExpr"></param>
        /// <param name="finalExpr"></param>
        /// <param name="addPos"></param>
        /// <param name="htmlElement"></param>
        /// <returns></returns>
        public static bool getHtmlElement(string htmlDoc, string startExpr, string finalExpr, int addPos, ref string htmlElement)
        {
            // A local sink for the match position, so callers who only want the text need not
            // supply a variable.
            int finalExprPos = 0;
            return getHtmlElement(htmlDoc, startExpr, finalExpr, addPos, ref htmlElement, ref finalExprPos);
        }

        /// <summary>
        /// 시작 문자열과 끝 문자열을 포함하는 위치를 regular expression으로 표현한 case에 HTML 요소 추출
        /// </summary>
        /// <param name="htmlDoc"></param>
        /// <param name="startExpr"></param>
        /// <param name="finalExpr"></param>
        /// <param name="htmlElement"></param>
        /// <returns></returns>
        public static bool getHtmlElement(string htmlDoc, string startExpr, string finalExpr, out string htmlElement)
        {
            // Cleared first because an out parameter must be assigned on every path, including the
            // early false returns.
            htmlElement = null;
            // At least one marker is required. With only startExpr, the rest of the document is
            // returned; with only finalExpr, everything before it is returned.
            if (htmlDoc == null || htmlDoc.Length <= 0 || (startExpr == null && finalExpr == null))
            {
                return false;
            }

            try
            {
                for (int i = 0; i < htmlDoc.Length; i++)
                {
                    if (startExpr == null)
                    {
                        for (int j = 0; j < htmlDoc.Length; j++)
                        {
                            if (j + finalExpr.Length <= htmlDoc.Length)
                            {
                                if (htmlDoc.Substring(j, finalExpr.Length).Equals(finalExpr))
                                {
                                    // Without addPos the slice stops right before the end marker;
                                    // for example, "abc</b>" with "</b>" gives "abc".
                                    htmlElement = htmlDoc.Substring(0, j);
                                    return true;
                                }
                            }
                            else
                            {
                                htmlElement = null;
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (i + startExpr.Length <= htmlDoc.Length)
                        {
                            if (htmlDoc.Substring(i, startExpr.Length).Equals(startExpr))
                            {
                                if (finalExpr == null)
                                {
                                    htmlElement = htmlDoc.Substring(i + startExpr.Length, htmlDoc.Length - i - startExpr.Length);
                                    return true;
                                }

                                for (int j = i + startExpr.Length; j < htmlDoc.Length; j++)
                                {
                                    if (j + finalExpr.Length <= htmlDoc.Length)
                                    {
                                        if (htmlDoc.Substring(j, finalExpr.Length).Equals(finalExpr))
                                        {
                                            htmlElement = htmlDoc.Substring(i + startExpr.Length, j - i - startExpr.Length);
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        htmlElement = null;
                                        return false;
                                    }
                                }
                            }                            
                        }
                        else
                        {
                            htmlElement = null;
                            return false;
                        }
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 시작 문자열과 끝 문자열을 포함하는 위치를 regular expression으로 표현한 case에 HTML 요소 추출
        /// </summary>
        /// <param name="htmlDoc"></param>
        /// <param name="startExpr"></param>
        /// <param name="finalExpr"></param>
        /// <param name="htmlElement"></param>
        /// <param name="finalExprPos"></param>
        /// <returns></returns>
        public static bool getHtmlElement(string htmlDoc, string startExpr, string finalExpr, ref string htmlElement, ref int finalExprPos)
        {
            // Unlike the out overload, htmlElement and finalExprPos keep their incoming values on
            // these early returns and on exceptions.
            if (htmlDoc == null || htmlDoc.Length <= 0 || (startExpr == null && finalExpr == null))
            {
                return false;
            }

            try
            {
                for (int i = 0; i < htmlDoc.Length; i++)
                {
                    if (startExpr == null)
                    {
                        for (int j = 0; j < htmlDoc.Length; j++)
                        {
                            if (j + finalExpr.Length <= htmlDoc.Length)
                            {
                                if (htmlDoc.Substring(j, finalExpr.Length).Equals(finalExpr))
                                {
                                    htmlElement = htmlDoc.Substring(0, j);
                                    finalExprPos = j;
                                    return true;
                                }
                            }
                            else
                            {
                                htmlElement = null;
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (i + startExpr.Length <= htmlDoc.Length)
                        {
                            if (htmlDoc.Substring(i, startExpr.Length).Equals(startExpr))
                            {
                                if (finalExpr == null)
                                {
                                    htmlElement = htmlDoc.Substring(i + startExpr.Length, htmlDoc.Length - i - startExpr.Length);
                                    return true;
                                }

                                for (int j = i + startExpr.Length; j < htmlDoc.Length; j++)
                                {
                                    if (j + finalExpr.Length <= htmlDoc.Length)
                                    {
                                        if (htmlDoc.Substring(j, finalExpr.Length).Equals(finalExpr))
                                        {
                                            // finalExprPos is the end marker's index in htmlDoc,
                                            // for example 6 for "</b>" in "<b>abc</b>". It is not
                                            // set on the path without an end marker.
                                            htmlElement = htmlDoc.Substring(i + startExpr.Length, j - i - startExpr.Length);
                                            finalExprPos = j;
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        htmlElement = null;
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            htmlElement = null;
                            return false;
                        }
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 특정 expression이 있는지 확인
        /// </summary>
        /// <param name="htmlDocument"></param>
        /// <param name="expression"></param>
        /// <param name="isExist"></param>
        /// <returns></returns>
        public static bool isExpressionExist(string htmlDocument, string expression, ref bool isExist)
        {
            // isExist and the return value agree on every path except a caught exception, which
            // returns false and leaves isExist unchanged.
            if (htmlDocument == null || htmlDocument.Length <= 0 || expression == null || expression.Length <= 0)
            {
                isExist = false;
                return false;
            }

            try
            {
                string tmpHtmlEle = null;
                bool ret = true;

                // The expression is split three ways: all but the last two characters form the
                // start marker, the last character is the end marker, and the character between
                // them must be the only text found between the markers. For "<a>", the start is
                // "<", the end is ">" and the required middle is "a".
                if (!(ret = getHtmlElement(htmlDocument, expression.Substring(0, expression.Length - 2), 
                    expression.Substring(expression.Length - 1), out tmpHtmlEle)))
                {
                    isExist = false;
                    return ret;
                }

                // Only the first start marker and the first end marker after it are compared. In
                // "<b><a>", the text found is "b", so the result is false even though "<a>" occurs
                // later.
                if (!tmpHtmlEle.Equals(expression.Substring(expression.Length - 2, 1)))
                {
                    isExist = false;
                    return false;
                }

                isExist = true;                                  

                return true;

            }
            catch
            {
                // A one-character expression gives Substring a negative length; the resulting
                // exception lands here.
                return false;
            }
        }

        /// <summary>
        /// XML 파싱
        /// </summary>
        /// <param name="xmlURL"></param>
        /// <param name="tagName"></param>
        /// <param name="attributeList"></param>
        /// <param name="valueTable"></param>
        /// <returns></returns>
        public static bool parseXML(string xmlURL, string tagName, List<string> attributeList, ref Hashtable valueTable)
        {
            // valueTable is neither checked nor created here: a null table makes the first Add
            // throw, or fails the count check below, so it always ends in false.
            if (xmlURL == null || xmlURL.Length <= 0 || tagName == null || tagName.Length <= 0 || attributeList == null || attributeList.Count <= 0)
            {
                return false;
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With a null XmlResolver, external entities and DTDs referenced inside the
                // document are not resolved while it loads.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlURL);

                XmlNodeList nodeList = xmlDoc.GetElementsByTagName(tagName);

                if (nodeList == null || nodeList.Count == 0)
                {
                    return false;
                }
               
                // Exactly one element with the tag is required; several matches give false, just
                // as none does.
                if(nodeList.Count != 1)
                {
                    return false;
                }

                XmlAttributeCollection attr = nodeList[0].Attributes;

                if( attr == null || attr.Count == 0 )
                {
                    return false;
                }

                // Each attribute of the element is matched against the requested names, and each
                // match is stored under the requested name. A key already present in the table
                // makes Add throw, and the call then returns false.
                for(int i = 0; i < attr.Count; i++)
                {
                    for(int j = 0; j < attributeList.Count; j++)
                    {
                        if (attr[i].Name.Equals(attributeList[j]))
                        {
                            valueTable.Add(attributeList[j], attr[i].Value);
                            break;
                        }
                    }
                }

                // The count check covers the whole table, including entries it held before the
                // call. With names "a" and "b" and the element <x a="1" b="2" c="3"/>, a and b are
                // added and the call succeeds. If b is missing, only a is added, the count is 1,
                // and false comes back with a left in the table.
                if (valueTable == null || valueTable.Count <= 0 || attributeList.Count != valueTable.Count)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// XML 파싱
        /// </summary>
        /// <param name="xmlURL"></param>
        /// <param name="nodeArr"></param>
        /// <param name="valueTable"></param>
        /// <returns></returns>
        public static bool parseXmlValues(string xmlURL, List<string> nodeArr, ref Hashtable valueTable)
        {
            if( xmlURL == null || xmlURL.Length <= 0 || nodeArr == null || nodeArr.Count <= 0 )
            {
                return false;
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlURL);

                for(int i = 0; i < nodeArr.Count; i++)
                {
                    // The whole tree is searched in document order, and only the first matching
                    // element's InnerText is kept; InnerText joins the text of all its
                    // descendants.
                    XmlNodeList nodeList = xmlDoc.GetElementsByTagName(nodeArr[i]);

                    if(nodeList == null || nodeList.Count == 0 )
                    {
                        // A missing name stops the loop and keeps the values already added.
                        return false;
                    }

                    // The table is created lazily inside the loop, so it stays null when the first
                    // name has no element.
                    if( valueTable == null )
                    {
                        valueTable = new Hashtable();
                    }

                    // A repeated name in nodeArr, or one already in the table, makes Add throw,
                    // and the call returns false with earlier entries kept.
                    valueTable.Add(nodeArr[i], nodeList[0].InnerText);
                }

                // The count must equal nodeArr.Count, so entries left over from before the call
                // make this false.
                if( valueTable == null || valueTable.Count == 0 || nodeArr.Count != valueTable.Count )
                {
                    return false;
                }

                return true;                                
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// XML 파싱
        /// </summary>
        /// <param name="xmlURL"></param>
        /// <param name="nodeArr"></param>
        /// <param name="nodeNumList"></param>
        /// <param name="valueTable"></param>
        /// <returns></returns>
        public static bool parseXmlValues(string xmlURL, List<string> nodeArr, List<int> nodeNumList, ref Hashtable valueTable)
        {
            // nodeNumList is not checked. It must hold a zero-based element index for each
            // position of nodeArr; a null or shorter list throws inside the try and yields false.
            if (xmlURL == null || xmlURL.Length <= 0 || nodeArr == null || nodeArr.Count <= 0)
            {
                return false;
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlURL);

                for (int i = 0; i < nodeArr.Count; i++)
                {
                    XmlNodeList nodeList = xmlDoc.GetElementsByTagName(nodeArr[i]);

                    // The index must be below the number of matching elements; for example, index
                    // 2 needs at least three elements with that name.
                    if (nodeList == null || nodeList.Count <= nodeNumList[i])
                    {
                        return false;
                    }

                    if (valueTable == null)
                    {
                        valueTable = new Hashtable();
                    }

                    valueTable.Add(nodeArr[i], nodeList[nodeNumList[i]].InnerText);
                }

                if (valueTable == null || valueTable.Count == 0 || nodeArr.Count != valueTable.Count)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// YoutTube video length 처리
        /// </summary>
        /// <param name="dur"></param>
        /// <returns></returns>
        public static bool parseSec(ref string dur)
        {
            long ret = 0;

            // dur must not be null, because Contains would throw and nothing here catches it. A
            // non-numeric piece passed to Convert.ToInt64 also throws straight to the caller.
            if (dur.Contains("M"))
            {
                for (int i = 0; i < dur.Length; i++)
                {
                    if (i + 4 <= dur.Length && dur.Substring(i, 4).Equals("PT0H"))
                    {
                        // The digits before "PT0H" are multiplied by 60, and the text from one
                        // character after "PT0H" up to "PT0M" is added. For "3PT0H 45PT0M": i = 1
                        // gives 180, and j = 8 gives Substring(6, 2) = "45", so dur becomes "225".
                        ret = ret + (Convert.ToInt64(dur.Substring(0, i)) * 60);

                        for (int j = i + 4; j < dur.Length; j++)
                        {
                            if (j + 4 <= dur.Length && dur.Substring(j, 4).Equals("PT0M"))
                            {
                                ret = ret + Convert.ToInt64(dur.Substring(i + 4 + 1, j - (i + 4 + 1)));
                            }
                        }
                    }
                }
            }
            else
            {
                // Otherwise only "<value> Duration" with a single space is accepted, and dur
                // becomes the value text unchanged; for example, "90 Duration" gives "90".
                string[] tmpArr = dur.Split(' ');

                if( tmpArr.Length == 2 && tmpArr[1].Equals("Duration") )
                {
                    dur = tmpArr[0];

                    return true;
                }
            }

            // A zero total, including an "M" string with no "PT0H", returns false and leaves dur
            // as it was.
            if (ret == 0)
            {
                return false;
            }

            dur = Convert.ToString(ret);

            return true;
        }

        /// <summary>
        /// Youtube 영상 플레이 타임 계산
        /// </summary>
        /// <param name="durString"></param>
        /// <returns></returns>
        public static long totalSeconds(string durString)
        {
            // durString must not be null, because Regex.Match throws on null and nothing here
            // catches it.
            long retVal = 0;

            // Groups[1] is the named time group, the only capture in each pattern; here it holds
            // everything after the first "PT".
            Match m = Regex.Match(durString, @"PT(?<time>.*)");

            if (!m.Success)
            {
                // The capture is greedy and takes everything before the last " Duration". "S" is
                // appended, so "90 Duration" becomes "90S", which the XmlConvert fallback reads as
                // PT90S, 90 seconds.
                m = Regex.Match(durString, @"(?<time>.*) Duration");

                if (m.Success)
                {
                    durString = m.Groups[1].ToString() + "S";
                }
                else
                {
                    // A plain integer such as "125" is taken as the result directly and skips the
                    // parsing below; 0 or non-numeric text falls through to it.
                    if (!long.TryParse(durString, out retVal))
                        retVal = 0;
                }
            }
            else
                durString = m.Groups[1].ToString();

            if (retVal == 0)
            {
                TimeSpan ts;

                // Clock-style text such as "00:02:05" gives 125 here. A bare number is read by
                // TimeSpan.TryParse as days, so a capture of "5" gives 432000.
                if (TimeSpan.TryParse(durString, out ts))
                    retVal = (long)ts.TotalSeconds;
                else
                {
                    try
                    {
                        // The ISO 8601 duration form is tried last; for example, "PT1H2M3S" yields
                        // 3723. Text that fits neither form gives 0.
                        retVal = (long)XmlConvert.ToTimeSpan("PT" + durString).TotalSeconds;
                    }
                    catch (FormatException)
                    {
                        retVal = 0;
                    }
                }
            }

            return (retVal);
        }
    }
}
