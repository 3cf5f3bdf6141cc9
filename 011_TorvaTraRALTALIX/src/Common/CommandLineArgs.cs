#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TorvaTra.RALTALIX.Common
{
    /// <summary>
    /// 引数クラス
    /// </summary>
    internal class CommandLineArgs
    {
        #region "Fields"

        /// <summary>
        /// Dictionary for key and value of arguments.
        /// </summary>
        private Dictionary<string, string> _dic;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineArgs"/> class.
        /// </summary>
        /// <param name="args">引数</param>
        internal CommandLineArgs(string[] args)
        {
            // Keys compare ignoring case, so "-OUT" and "-out" name the same switch and Out finds
            // either.
            _dic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // A null array leaves the map empty, so every property returns null and OutputHelp
            // returns false.
            if (args == null)
            {
                return;
            }
            
            foreach (var arg in args)
            {
                var target = arg.Trim();

                // All leading dashes are stripped, so "-out" and "--out" both store the key "out".
                // An argument such as "-5" also counts as a switch, not a value. Dictionary.Add
                // throws ArgumentException when a switch repeats, for example "-log a -LOG b".
                if (target.StartsWith("-", StringComparison.CurrentCulture))
                {
                    _dic.Add(target.TrimStart('-'), null);
                    continue;
                }

                // A plain argument is stored only while the entry that Last() yields still has a
                // null or empty value. For example, "-out a b" gives out=a and drops b, and a
                // plain argument before any switch is dropped.
                if (_dic.Count > 0 && string.IsNullOrEmpty(_dic.Last().Value))
                {
                    _dic[_dic.Last().Key] = target;
                }
            }
        }

        #region "Propertoes"

        /// <summary>
        /// 出力ファイルパス
        /// </summary>
        internal string Out
        {
            get
            {
                return GetValue("out");
            }
        }

        /// <summary>
        /// データ所得定義ファイルパス
        /// </summary>
        internal string Def
        {
            get
            {
                return GetValue("def");
            }
        }

        /// <summary>
        /// ログファイルパス
        /// </summary>
        internal string Log
        {
            get
            {
                return GetValue("log");
            }
        }

        /// <summary>
        /// タイムアウト。秒で認識。
        /// </summary>
        internal string Timeout
        {
            get
            {
                return GetValue("timeout");
            }
        }
        #endregion

        /// <summary>
        /// ヘルプ文字列出力処理
        /// </summary>
        /// <returns>true:成功,false:失敗</returns>
        internal bool OutputHelp()
        {
            // Matches "help" or "h" after dash stripping and ignoring case, so "--HELP" and "-h"
            // both print the text and return true.
            if (_dic.ContainsKey("help") || _dic.ContainsKey("h"))
            {
                WriteHelpMsg();
                return true;
            }

            return false;
        }
        /// <summary>
        /// ヘルプメッセージを表示
        /// </summary>
        private static void WriteHelpMsg()
        {
            // Each attribute is read by reflection from the executing assembly.
            AssemblyTitleAttribute titleAtt = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(
                Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
            AssemblyProductAttribute productAtt = (AssemblyProductAttribute)Attribute.GetCustomAttribute(
                Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute));
            AssemblyCopyrightAttribute copyAtt = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(
                Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
            AssemblyFileVersionAttribute versionAtt = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(
                Assembly.GetExecutingAssembly(), typeof(AssemblyFileVersionAttribute));

            //ヘルプ
            const string FORMAT_ARG = "     {0,-15} {1}";

            System.Console.WriteLine();
            System.Console.WriteLine("{0}  {1}", titleAtt.Title, productAtt.Product);
            System.Console.WriteLine(copyAtt.Copyright);
            System.Console.WriteLine("Version {0}", versionAtt.Version);
            System.Console.WriteLine();
            System.Console.WriteLine("Usage :");
            // FORMAT_ARG indents five spaces and left-aligns the switch in a 15-character column,
            // so the descriptions line up.
            System.Console.WriteLine(FORMAT_ARG, "-out", "[optional] Specify output file path.");
            System.Console.WriteLine();
            System.Console.WriteLine(FORMAT_ARG, "-def", "[optional] Specify input define file path.");
            System.Console.WriteLine();
            System.Console.WriteLine(FORMAT_ARG, "-log", "[optional] Specify log file path.");
            System.Console.WriteLine();
            // No default is applied in this class: Timeout returns the raw string, or null.
            System.Console.WriteLine(FORMAT_ARG, "-timeout", "[optional] Specify timeout(s). Default timeout is 1800s.");
            System.Console.WriteLine();
        }

        /// <summary>
        /// Getting the value for specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>If there is no key then null.</returns>
        private string GetValue(string key)
        {
            // Returns null both for an absent switch and for a switch given with no value, so
            // callers cannot tell the two apart.
            if (!_dic.ContainsKey(key))
            {
                return null;
            }

            return _dic[key];
        }
    }
}
#pragma warning restore
