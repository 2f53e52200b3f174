/*
 * Backs the narration settings editor: the selectable text-to-speech talkers, the selected talker,
 * the narration text and four voice values. Both constructors first run CreateTalkerList, which
 * builds the talker list from resource-defined codes filtered through AuthorMgr, picks a
 * configured or fallback default talker and sets the text length limit from that talker. For a new
 * narration, the constructor then replaces the 1.0 voice defaults with any values stored in
 * DepoSettings. When loading, the constructor takes the text, voice values and talker from the
 * saved NarrationData instead.
 */
using System;
using System.Collections.Generic;
using System.IO;

using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Framework;
using System.Reflection;
using System.Configuration;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    public class NarrationSettingsViewModel : ViewModelBase
    {
        #region Const
        /// <summary>
        /// Relative default for the voice directory, used when the TTSDirVoiceDBS app setting is
        /// empty; it is resolved against the executable's folder.
        /// </summary>
        private const string DIR_VOICE_DBS = "dic/voice";                       // 音声DB格納パス
        /// <summary>
        /// Fallback talker name, used when the TTSDefaultTalker app setting is empty or missing.
        /// </summary>
        private const string TALKER_NAME = "akari_16";                          // 話者
        private bool _returnSettingEnable;
        private string _selectedTalker;                                         // 選択された話者名
        private string _selectedTalker_before;                                  // 前回選択された話者名
        private List<Talker> _talkerList;                                       // 選択可能な話者クラスのリスト

        /// <summary>
        /// Limit for talkers that do not use the system speech API; MAX_TEXTSIZE_EN applies to
        /// talkers that do.
        /// </summary>
        private const int MAX_TEXTSIZE_JP = 1000;                                // 入力可能なナレーション文字数

        private const int MAX_TEXTSIZE_EN = 3000;                                // 入力可能なナレーション文字数
        #endregion


        #region Field
        private string _narrationText = String.Empty;                           // 人工物音声台詞

        /// <summary>
        /// All four voice values start at 1.0 and keep it unless DepoSettings or the loaded record
        /// supplies a value.
        /// </summary>
        private float _pitch = 1.0f;
        private float _range = 1.0f;
        private float _speed = 1.0f;
        private float _volume = 1.0f;

        //話者により最大文字数を切り替え
        private int _talkTextMaxLength = MAX_TEXTSIZE_JP;

        #endregion

        #region Constructor

        /// <summary>
        /// 新規作成
        /// </summary>
        public NarrationSettingsViewModel()
        {
            // Must run first, because it also sets _selectedTalker and _talkTextMaxLength, which
            // the rest of this constructor leaves as they are.
            CreateTalkerList();

            var deposettings = new DepoSettings();
            // A value of -1 marks a setting that was never stored. Any single stored value enables
            // the return button and replaces its 1.0 default; for example, a stored volume of 0.8
            // alone gives volume 0.8, the other three values 1.0 and ReturnSettingEnable true.
            if (deposettings.NarrationVolume != -1f)
            {
                _returnSettingEnable = true;
                _volume = deposettings.NarrationVolume;
            }
            
            if (deposettings.NarrationSpeed != -1f)
            {
                _returnSettingEnable = true;
                _speed = deposettings.NarrationSpeed;
            }
            
            if (deposettings.NarrationPitch != -1f)
            {
                _returnSettingEnable = true;
                _pitch = deposettings.NarrationPitch;
            }
            if (deposettings.NarrationRange != -1f)
            {
                _returnSettingEnable = true;
                _range = deposettings.NarrationRange;
            }
        }

        /// <summary>
        /// 既存ファイル読み込み
        /// </summary>
        /// <param name="narrationData"></param>
        public NarrationSettingsViewModel(NarrationData narrationData)
        {
            // Runs before the saved talker is applied, so the configured default from
            // CreateTalkerList is replaced below only when at least one talker was found.
            CreateTalkerList();

            if (_talkerList.Count > 0)
            {
                // _selectedTalker_before keeps the saved name exactly as stored, even when it is
                // empty and the first listed talker is chosen next.
                _selectedTalker = narrationData.TalkerName;
                _selectedTalker_before = _selectedTalker;
                //保存された話者名が空だった場合は、Listから一つ目の話者を設定
                if (String.IsNullOrEmpty(_selectedTalker))
                {
                    _selectedTalker = _talkerList[0].Name;
                }                
            }

            // The voice values come straight from the record and DepoSettings does not override
            // them here. The text limit keeps the value CreateTalkerList set from the configured
            // talker.
            _narrationText = narrationData.NarrationText;
            _volume = narrationData.Volume;
            _speed = narrationData.Speed;
            _pitch = narrationData.Pitch;
            _range = narrationData.Range;

            var deposettings = new DepoSettings();

            // Unlike the parameterless constructor, this enables the return button only when all
            // four stored values exist; if any one is missing, it stays false.
            if (deposettings.NarrationVolume != -1f
                && deposettings.NarrationSpeed != -1f
                && deposettings.NarrationPitch != -1f
                && deposettings.NarrationRange != -1f)
            {
                _returnSettingEnable = true;
            }

        }
        #endregion


        #region Property
        /// <summary>
        /// 選択された話者名
        /// </summary>
        public string SelectedTalker
        {
            get { return _selectedTalker; }
            set
            {
                _selectedTalker = value;
                OnPropertyChanged("SelectedTalker");
            }
        }
        public string SelectedTalker_before { get; set; } // 話者名保持（前回値）

        /// <summary>
        /// 選択可能なナレーターのリスト
        /// </summary>
        public List<Talker> TalkerList
        {
            get { return _talkerList; }
            set
            {
                _talkerList = value;
                OnPropertyChanged("TalkerList");
            }
        }

        /// <summary>
        /// 人工物音声台詞
        /// </summary>
        public string NarrationText
        {
            get { return _narrationText; }
            set
            {
                _narrationText = value;
                OnPropertyChanged("NarrationText");
            } 
        }
        /// <summary>
        /// 音声音量
        /// </summary>
        public float Volume
        {
            get { return _volume; }
            set
            {
                _volume = value;
                OnPropertyChanged("Volume");
            }
        }
        /// <summary>
        /// 音声速度
        /// </summary>
        public float Speed
        {
            get { return _speed; }
            set
            {
                _speed = value;
                OnPropertyChanged("Speed");
            }
        }
        /// <summary>
        /// 音声ピッチ
        /// </summary>
        public float Pitch
        {
            get { return _pitch; }
            set
            {
                _pitch = value;
                OnPropertyChanged("Pitch");
            }
        }
        /// <summary>
        /// 音声音域
        /// </summary>
        public float Range
        {
            get { return _range; }
            set
            {
                _range = value;
                OnPropertyChanged("Range");
            }
        }

        /// <summary>
        /// 復元ボタン有効/無効
        /// </summary>
        public bool ReturnSettingEnable
        {
            get { return _returnSettingEnable; }
            set
            {
                _returnSettingEnable = value;
                OnPropertyChanged("ReturnSettingEnable");
            }
        }

        /// <summary>
        /// Can be set without a change notification; CreateTalkerList sets it to one of the two
        /// limits below.
        /// </summary>
        public int TalkTextMaxLength
        {
            get { return _talkTextMaxLength; }
            set { _talkTextMaxLength = value; }
        }

        public int MaxTextSizeJP
        {
            get { return MAX_TEXTSIZE_JP; }
        }
        public int MaxTextSizeEN
        {
            get { return MAX_TEXTSIZE_EN; }
        }

        #endregion

        #region Function

        /// <summary>
        /// 話者リストを作成する
        /// </summary>
        private void CreateTalkerList()
        {
            _talkerList = new List<Talker>();
            
            // Relative voice paths resolve against the entry assembly's folder, not the current
            // working directory.
            string exeDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);            
            string voiceDBS = DIR_VOICE_DBS;

            if (!String.IsNullOrEmpty(ConfigurationManager.AppSettings["TTSDirVoiceDBS"]))
            {
                voiceDBS = ConfigurationManager.AppSettings["TTSDirVoiceDBS"];
            }
            //絶対パスじゃければEXEと相対パスで解決
            if (!Path.IsPathRooted(voiceDBS))
            {
                voiceDBS = Path.Combine(exeDir, voiceDBS); 
            } 
                       
            // Directory.GetDirectories throws if the resolved voice directory does not exist, so
            // building this model fails in that case.
            string[] talkerDirs = Directory.GetDirectories(voiceDBS);
            // These four comma-separated resource lists are parallel by index. The names,
            // languages and genders need at least as many entries as the codes, or the loop reads
            // past their end.
            string[] talkerCodes = AuthorMiddleRsc.TTS_TALKER_LIST_KEY.Split(',');
            string[] talkerNames = AuthorMiddleRsc.TTS_TALKER_LIST_PREV.Split(',');
            string[] talkerLanguages = AuthorMiddleRsc.TTS_TALKER_LIST_LANGUAGE.Split(',');
            string[] talkerGenders = AuthorMiddleRsc.TTS_TALKER_LIST_GENDER.Split(',');

            IAuthorMgr mgr = new AuthorMgr();

            bool chkOSVersionFlg = mgr.CheckOSVersion();
            for (int i = 0; i < talkerCodes.Length; i++)
            {
                // A talker is kept when the OS check passes or when it does not use the system
                // speech API; system speech talkers are skipped when the OS check fails.
                if ( chkOSVersionFlg || !mgr.UseSystemSpeechAPI(talkerCodes[i]) )
                {
                    if (mgr.UseSystemSpeechAPI(talkerCodes[i]))
                    {
                        // System speech talkers are also skipped when no installed voice matches
                        // their language and gender entries.
                        bool voiceInstalled = mgr.CheckInstalledVoices(talkerLanguages[i], talkerGenders[i]);
                         
                        if (!voiceInstalled)
                        {
                            continue;
                        }
                    }
                    // IDs count only kept talkers and start at 1, so skipped talkers leave no
                    // gaps: with codes A, B and C and B skipped, A gets 1 and C gets 2.
                    var talker = new Talker(_talkerList.Count + 1, talkerCodes[i], talkerNames[i]);
                    _talkerList.Add(talker);
                }
            }

            // The default talker comes from configuration and is not checked against the list just
            // built.
            _selectedTalker = ConfigurationManager.AppSettings["TTSDefaultTalker"];
            _selectedTalker_before = _selectedTalker;
            if (String.IsNullOrEmpty(_selectedTalker))
            {
                _selectedTalker = TALKER_NAME;
                _selectedTalker_before = _selectedTalker;
            }

            // The limit follows the default talker: a system speech talker allows 3000 characters
            // and any other talker 1000.
            if (mgr.UseSystemSpeechAPI(_selectedTalker))
            {
                _talkTextMaxLength = MAX_TEXTSIZE_EN;
            }
            else
            {
                _talkTextMaxLength = MAX_TEXTSIZE_JP;
            }
        }
        #endregion
    }

    /// <summary>
    /// 話者クラス（プルダウン設定用）
    /// </summary>
    public class Talker
    {
        // 話者ID（1からの連番）
        private int _id;

        // 話者名
        private string _name;

        private string _viewName;

        /// <summary>
        /// Name becomes the last backslash-separated segment of the second argument, so a\b gives
        /// b; a value with no backslash is kept whole.
        /// </summary>
        public Talker(int id, string filePath, string viewName)
        {
            _id = id;
            string[] tmpPathArray = filePath.Split('\\');
            _name = tmpPathArray[tmpPathArray.Length - 1];
            _viewName = viewName;
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ViewName
        {
            get { return _viewName; }
        }
    }
}
