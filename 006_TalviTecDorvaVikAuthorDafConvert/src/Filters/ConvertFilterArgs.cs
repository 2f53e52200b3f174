/*
 * Defines the payload of filter progress events and a SyncOption subclass that reads sync XML into
 * arrays of slide, page and command options. FilterProgressArgs carries a message and a progress
 * fraction; the snapshot code raises it with values from 0 up to just below 1. Parse splits the
 * document into one XML fragment per slide, page and command and parses each fragment separately.
 * Values that are present are copied into a new option object, and numeric and boolean text goes
 * through int, long and bool Parse.
 */
using System;
using log4net;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters {
    /// <summary>
    /// タスク実行進捗イベントの引数を定義します
    /// </summary>
    public class FilterProgressArgs : EventArgs {
        /// <summary>進捗のメッセージプロパティ</summary>
        public string Message;
        /// <summary>進捗のパーセンテージプロパティ</summary>
        public double Progress;
    }

    /// <summary>
    /// 同期情報の変換処理を行います
    /// </summary>
    public class SyncOptionForConvert : SyncOption {
        /// <summary>
        /// A property is replaced only when its section is read; a section that is not read leaves
        /// the existing Slides, Pages or Commands value as it was.
        /// </summary>
        public override void Parse(string xml) {
            XmlUtility util = new XmlUtility(xml);
            // Each call returns the outer XML of every matching element, so each fragment still
            // starts with its own element and the item paths below begin at /slide, /page or
            // /command.
            string[] slides = util.GetOuterXmlArray("/sync/slides/slide");
            string[] pages = util.GetOuterXmlArray("/sync/pages/page");
            string[] commands = util.GetOuterXmlArray("/sync/commands/command");

            // Pages are read only inside this block and commands only inside the pages block, so a
            // document without slides yields no pages or commands, and one without pages yields no
            // commands.
            if(slides != null) {
                Slides = new SyncSlideOption[slides.Length];
                for(int i = 0; i < slides.Length; i++) {
                    SyncSlideOption option = new SyncSlideOption();
                    XmlUtility u2 = new XmlUtility(slides[i]);
                    string slideId = u2.GetInnerText("/slide/slideId");
                    string typeId = u2.GetInnerText("/slide/typeId");
                    string pageCount = u2.GetInnerText("/slide/pageCount");
                    string download = u2.GetInnerText("/slide/download");

                    // A null value skips the assignment and keeps the option's default; text that
                    // is not a valid integer makes int.Parse throw FormatException, which ends the
                    // whole Parse.
                    if(slideId != null) {
                        option.SlideId = int.Parse(slideId);
                    }
                    if(typeId != null) {
                        option.SlideTypeId = int.Parse(typeId);
                    }
                    if(pageCount != null) {
                        option.PageCount = int.Parse(pageCount);
                    }
                    if(download != null) {
                        // bool.Parse accepts true or false in any letter case and throws for other
                        // text such as 1 or yes.
                        option.CanDownload = bool.Parse(download);
                    }
                    option.Title = u2.GetInnerText("/slide/title");
                    option.URL = u2.GetInnerText("/slide/url");
                    Slides[i] = option;
                }

                if(pages != null) {
                    Pages = new SyncPageOption[pages.Length];
                    for(int i = 0; i < pages.Length; i++) {
                        SyncPageOption option = new SyncPageOption();
                        XmlUtility u2 = new XmlUtility(pages[i]);
                        string pageId = u2.GetInnerText("/page/pageId");
                        string typeId = u2.GetInnerText("/page/typeId");
                        string pageNumber = u2.GetInnerText("/page/pageNumber");
                        string referSlide = u2.GetInnerText("/page/referSlide");
                        string width = u2.GetInnerText("/page/width");
                        string height = u2.GetInnerText("/page/height");
                        string display = u2.GetInnerText("/page/display");
                        // Same rule as for slides: null keeps the default, and malformed numbers
                        // or booleans throw and stop parsing.
                        if(pageId != null) {
                            option.PageId = int.Parse(pageId);
                        }
                        if(typeId != null) {
                            option.PageTypeId = int.Parse(typeId);
                        }
                        if(pageNumber != null) {
                            option.PageNumber = int.Parse(pageNumber);
                        }
                        if(referSlide != null) {
                            option.RefernceSlideId = int.Parse(referSlide);
                        }
                        if(width != null) {
                            option.Width = int.Parse(width);
                        }
                        if(height != null) {
                            option.Height = int.Parse(height);
                        }
                        if(display != null) {
                            option.CanDisplay = bool.Parse(display);
                        }
                        option.Title = u2.GetInnerText("/page/title");
                        option.Text = u2.GetInnerText("/page/text");
                        option.Note = u2.GetInnerText("/page/note");
                        // String fields are copied exactly as GetInnerText returns them, with no
                        // conversion or null check.
                        option.LargeThumbnailURL = u2.GetInnerText("/page/largeThumbnailURL");
                        option.SmallThumbnailURL = u2.GetInnerText("/page/smallThumbnailURL");
                        option.URL = u2.GetInnerText("/page/url");
                        Pages[i] = option;
                    }

                    if(commands != null) {
                        Commands = new SyncCommandOption[commands.Length];
                        for(int i = 0; i < commands.Length; i++) {
                            SyncCommandOption option = new SyncCommandOption();
                            XmlUtility u2 = new XmlUtility(commands[i]);
                            string commandId = u2.GetInnerText("/command/commandId");
                            string referPage = u2.GetInnerText("/command/referPage");
                            string position = u2.GetInnerText("/command/position");
                            if(commandId != null) {
                                option.CommandId = int.Parse(commandId);
                            }
                            if(referPage != null) {
                                option.ReferencePageId = int.Parse(referPage);
                            }
                            if(position != null) {
                                // Position is parsed as long rather than int, so values above
                                // 2,147,483,647 are accepted.
                                option.Position = long.Parse(position);
                            }
                            option.Name = u2.GetInnerText("/command/name");
                            option.Argument = u2.GetInnerText("/command/argument");
                            Commands[i] = option;
                        }
                    }
                }
            }
        }
    }
}
