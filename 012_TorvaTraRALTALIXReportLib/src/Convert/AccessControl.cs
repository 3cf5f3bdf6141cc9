/*
 * Turns Windows access-control data held as text into numbers and Japanese display labels for
 * reports. GetApplied and GetAppliedString map inheritance and propagation flag names to
 * AccessRuleApplied bits, and then to a resource label. The rights methods first run a rights
 * string through ConvertHexRightToDecimal and ConvertAccessRightsFileSystem. These accept a 0x hex
 * number, a decimal number or SddlRights names, and yield a decimal string in the nested
 * FileSystemRights bit layout. HasRight then tests bits, while GetFileSystemRightsString and
 * GetSharePermissionString pick labels. Display methods return input they cannot parse unchanged;
 * the Has methods return false, except that an invalid right name throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.AccessControl;
using System.Text.RegularExpressions;

namespace TorvaTra.RALTALIXReportLib.Convert
{
    public static class AccessControl
    {
        /// <summary>
        /// 権限を取得する。
        /// </summary>
        /// <param name="inheritance">親から継承する権限</param>
        /// <param name="propagation">子に継承する権限</param>
        /// <returns>権限</returns>
        public static int GetApplied(string inheritance, string propagation)
        {
            // A null or empty argument gives 0. The literal flag name None is not empty, so it
            // still goes through the checks below: inheritance "None" with propagation "None"
            // gives ThisFolder (1).
            if (string.IsNullOrEmpty(inheritance) || string.IsNullOrEmpty(propagation))
            {
                return 0;
            }

            // Spaces are stripped so that the "ContainerInherit, ObjectInherit" form produced by
            // enum ToString and a spaceless list both split into exact names. The matches below
            // ignore case.
            var inheritanceArr = inheritance.Replace(" ", string.Empty).Split(',');
            var propagationArr = propagation.Replace(" ", string.Empty).Split(',');

            var applied = AccessRuleApplied.None;

            // A rule applies to the folder itself unless it is InheritOnly; NoPropagateInherit
            // does not remove this bit. Example: inheritance "ContainerInherit, ObjectInherit"
            // with propagation "None" gives 1 | 2 | 4 = 7.
            if (!propagationArr.Contains(PropagationFlags.InheritOnly.ToString(), StringComparer.OrdinalIgnoreCase))
            {
                applied |= AccessRuleApplied.ThisFolder;
            }

            if (inheritanceArr.Contains(InheritanceFlags.ContainerInherit.ToString(), StringComparer.OrdinalIgnoreCase))
            {
                applied |= AccessRuleApplied.SubFolder;
            }

            if (inheritanceArr.Contains(InheritanceFlags.ObjectInherit.ToString(), StringComparer.OrdinalIgnoreCase))
            {
                applied |= AccessRuleApplied.Files;
            }

            // Returned as int so that GetAppliedString can switch on combinations of the bits.
            return (int)applied;
        }

        /// <summary>
        /// 権限を文字列で取得する。
        /// </summary>
        /// <param name="applied">権限</param>
        /// <returns>文字列表現の権限</returns>
        public static string GetAppliedString(string applied)
        {
            if (string.IsNullOrEmpty(applied))
            {
                return applied;
            }

            // Expects exactly two bracketed parts, inheritance first, such as "[ContainerInherit,
            // ObjectInherit][InheritOnly]". Anything else is returned as given.
            var match = AppliedRegex.Match(applied);
            if (!match.Success)
            {
                return applied;
            }

            // This Enum.TryParse is case-sensitive, unlike the regex. It also accepts numeric text
            // such as "3", which the ToString below turns back into flag names for GetApplied.
            if (!Enum.TryParse(match.Groups[1].Value, out InheritanceFlags inheritance))
            {
                return applied;
            }

            if (!Enum.TryParse(match.Groups[2].Value, out PropagationFlags propagation))
            {
                return applied;
            }

            // Round-tripping through ToString gives GetApplied canonical names. Example:
            // "[ContainerInherit][InheritOnly]" yields SubFolder only (2).
            int intApplied = GetApplied(inheritance.ToString(), propagation.ToString());

            var convertedApplied = applied;
            // Each of the seven non-zero combinations has its own label. Zero, reached for
            // "[None][InheritOnly]", matches no case, and the original text is returned.
            switch (intApplied)
            {
                case (int)AccessRuleApplied.ThisFolder:
                    convertedApplied = Properties.Resources.AccessRuleApplied_ThisFolderOnly;
                    break;

                case (int)AccessRuleApplied.SubFolder:
                    convertedApplied = Properties.Resources.AccessRuleApplied_SubFolderOnly;
                    break;

                case (int)AccessRuleApplied.ThisFolder | (int)AccessRuleApplied.SubFolder:
                    convertedApplied = Properties.Resources.AccessRuleApplied_ThisFolderAndSubFolder;
                    break;

                case (int)AccessRuleApplied.Files:
                    convertedApplied = Properties.Resources.AccessRuleApplied_FileOnly;
                    break;

                case (int)AccessRuleApplied.ThisFolder | (int)AccessRuleApplied.Files:
                    convertedApplied = Properties.Resources.AccessRuleApplied_ThisFolderAndFile;
                    break;

                case (int)AccessRuleApplied.SubFolder | (int)AccessRuleApplied.Files:
                    convertedApplied = Properties.Resources.AccessRuleApplied_SubFolderAndFile;
                    break;

                case (int)AccessRuleApplied.ThisFolder | (int)AccessRuleApplied.SubFolder | (int)AccessRuleApplied.Files:
                    convertedApplied = Properties.Resources.AccessRuleApplied_ThisFolderAndSubFolderAndFile;
                    break;
            }

            return convertedApplied;
        }

        /// <summary>
        /// 判別用の辞書
        /// </summary>
        private static readonly Dictionary<FileSystemRights, string> FileSystemRightsDictionary = new Dictionary<FileSystemRights, string>()
        {
            { FileSystemRights.ReadData            , Properties.Resources.FileSystemRights_ReadData             },
            { FileSystemRights.CreateFiles         , Properties.Resources.FileSystemRights_CreateFiles          },
            { FileSystemRights.AppendData          , Properties.Resources.FileSystemRights_AppendData           },
            { FileSystemRights.ReadExtendedAttributes, Properties.Resources.FileSystemRights_ReadExtendedAttributes },
            { FileSystemRights.WriteExtendedAttributes, Properties.Resources.FileSystemRights_WriteExtendedAttributes},
            { FileSystemRights.ExecuteFile             , Properties.Resources.FileSystemRights_ExecuteFile             },
            { FileSystemRights.DeleteSubdirectoriesAndFiles, Properties.Resources.FileSystemRights_DeleteSubdirectoriesAndFiles},
            { FileSystemRights.ReadAttributes           , Properties.Resources.FileSystemRights_ReadAttributes          },
            { FileSystemRights.WriteAttributes          , Properties.Resources.FileSystemRights_WriteAttributes         },
            { FileSystemRights.Delete                   , Properties.Resources.FileSystemRights_Delete                  },
            { FileSystemRights.ReadPermissions          , Properties.Resources.FileSystemRights_ReadPermissions         },
            { FileSystemRights.ChangePermissions        , Properties.Resources.FileSystemRights_ChangePermissions       },
            { FileSystemRights.TakeOwnership            , Properties.Resources.FileSystemRights_TakeOwnership           },
            { FileSystemRights.FullControl              , Properties.Resources.FileSystemRights_FullControl             },
        };

        /// <summary>
        /// 権限が含まれているかどうか判断
        /// </summary>
        /// <param name="source">判定元文字列</param>
        /// <param name="right">判定対象の権限</param>
        /// <returns>含まれている場合はtrue</returns>
        public static bool HasFileSystemRight(string source, string right)
        {
            FileSystemRights fsr = FileSystemRights.None;
            // The right must name a single defined value, ignoring case, so "Modify", "readdata"
            // or "1" pass. A combination such as "ReadData, Delete" parses to a value with no name
            // of its own, fails IsDefined and throws, as do null and empty.
            if (string.IsNullOrEmpty(right) || !Enum.TryParse(right, true, out fsr) || !Enum.IsDefined(typeof(FileSystemRights), fsr))
            {
                throw new ArgumentException("指定したアクセス権限が不正です。");
            }
            return HasFileSystemRight(source, fsr);
        }

        /// <summary>
        /// 権限が含まれているかどうか判断
        /// </summary>
        /// <param name="source">判定元文字列</param>
        /// <param name="right">判定対象の権限</param>
        /// <returns>含まれている場合はtrue</returns>
        public static bool HasFileSystemRight(string source, FileSystemRights right)
        {
            if (string.IsNullOrEmpty(source))
            {
                return false;
            }
            // The source is first normalised to a decimal FileSystemRights value, so "0x120089",
            // "FR" and "1179785" are all tested the same way. Every bit of right must be present.
            return HasRight(ConvertAccessRightsFileSystem(source), right);
        }

        /// <summary>
        /// フルコントロール権限があるかどうか判断
        /// </summary>
        /// <param name="sources">判定元文字列</param>
        /// <returns>含まれている場合はtrue</returns>
        public static bool HasFullControlRights(string sources)
        {
            return HasFileSystemRight(sources, FileSystemRights.FullControl);
        }

        /// <summary>
        /// 変更権限があるかどうか判断
        /// </summary>
        /// <param name="sources">判定元文字列</param>
        /// <returns>含まれている場合はtrue</returns>
        public static bool HasModifyRights(string sources)
        {
            // Modify needs all ten of its bits, so a value missing only Delete is not reported as
            // modify.
            return HasFileSystemRight(sources, FileSystemRights.Modify);
        }

        /// <summary>
        /// 読取権限があるかどうか判断
        /// </summary>
        /// <param name="sources">判定元文字列</param>
        /// <returns>含まれている場合はtrue</returns>
        public static bool HasReadRights(string sources)
        {
            // Read is ReadData, ReadAttributes, ReadExtendedAttributes and ReadPermissions.
            // Synchronize is not required, so FR (0x120089) passes.
            return HasFileSystemRight(sources, FileSystemRights.Read);
        }

        /// <summary>
        /// ファイルシステム用権限の文字列表現を取得
        /// </summary>
        /// <param name="source">権限</param>
        /// <returns>権限の文字列表現</returns>
        public static string GetFileSystemRightsString(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }
            // Text that neither parse accepts, such as an unknown name, fails the TryParse below
            // and is returned unchanged.
            string right = ConvertAccessRightsFileSystem(source);

            FileSystemRights rights = FileSystemRights.None;
            if (!Enum.TryParse(right, true, out rights))
            {
                return source;
            }

            // フルコントロール権限がある場合は、それだけ表示する
            if ((rights & FileSystemRights.FullControl) == FileSystemRights.FullControl)
            {
                return Properties.Resources.FileSystemRights_FullControl;
            }

            // フルコントロール権限がない場合は、権限に合ったものを表示
            IEnumerable<string> summaryRightsDisplay = FileSystemRightsDictionary.Where(o => (rights & o.Key) == o.Key).Select(o => o.Value);
            // Each dictionary entry whose bits are all present contributes its label, so
            // Synchronize, which has no entry, is never shown. Example: "0x120089" lists the
            // ReadData, ReadExtendedAttributes, ReadAttributes and ReadPermissions labels. A value
            // with none of these bits gives an empty string.
            return string.Join(", ", summaryRightsDisplay);
        }

        /// <summary>
        /// 共有の権限の文字列表現を取得
        /// </summary>
        /// <param name="source">権限</param>
        /// <returns>権限の文字列表現</returns>
        public static string GetSharePermissionString(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }
            string right = ConvertAccessRightsFileSystem(source);

            FileSystemRights rights = FileSystemRights.None;
            if (!Enum.TryParse(right, true, out rights))
            {
                return source;
            }
            // Only the strongest of three levels is named, checked from FullControl down through
            // Modify to ReadAndExecute. A value below ReadAndExecute returns the caller's original
            // text, not the converted number.
            return (rights & FileSystemRights.FullControl) == FileSystemRights.FullControl ? Properties.Resources.FileSystemRights_FullControl
                  : (rights & FileSystemRights.Modify) == FileSystemRights.Modify ? Properties.Resources.FileSystemRights_Modify
                  : (rights & FileSystemRights.ReadAndExecute) == FileSystemRights.ReadAndExecute ? Properties.Resources.FileSystemRights_ReadAndExecute
                  : source;
        }

        /// <summary>
        /// SDDLの権限をファイルセキュリティ用に変換
        /// </summary>
        /// <param name="source">比較対象</param>
        /// <returns>ファイルセキュリティの権限</returns>
        private static string ConvertAccessRightsFileSystem(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            // Hex input becomes decimal first so that the SddlRights parse below can read it as a
            // number.
            string right = ConvertHexRightToDecimal(source);

            SddlRights rights = SddlRights.None;
            // Accepts a decimal number of any value, one SddlRights name or a comma-separated list
            // of names, ignoring case. If this fails, the decimal or original text is returned for
            // the caller's own parse to judge.
            if (Enum.TryParse(right, true, out rights))
            {
                long value = (long)SddlRights.None;
                // Generic bits are expanded into the specific file bits they grant. The generic
                // bits themselves stay in the result because rights is ORed back in below.
                // Example: GR (0x80000000) becomes 0x80000000 | 0x120089, so HasReadRights is true
                // for it.
                if ((rights & SddlRights.GA) == SddlRights.GA)
                {
                    value |= (long)FileSystemRights.FullControl;
                }
                if ((rights & SddlRights.GR) == SddlRights.GR)
                {
                    value |= (long)FileSystemRights.GR;
                }
                if ((rights & SddlRights.GX) == SddlRights.GX)
                {
                    value |= (long)FileSystemRights.GX;
                }
                if ((rights & SddlRights.GW) == SddlRights.GW)
                {
                    value |= (long)FileSystemRights.GW;
                }

                // With no generic bit set, the result is just rights in decimal. Named input such
                // as "FA" becomes 2032127, the same bits as the nested
                // FileSystemRights.FullControl.
                if (value != (long)FileSystemRights.None)
                {
                    right = (value | (long)rights).ToString(CultureInfo.CurrentCulture);
                }
                else
                {
                    right = ((long)rights).ToString(CultureInfo.CurrentCulture);
                }
            }
            return right;
        }

        /// <summary>
        /// 16進数の表現を10進数に変換する。
        /// </summary>
        /// <param name="right">比較対象</param>
        /// <returns>10進数の権限</returns>
        private static string ConvertHexRightToDecimal(string right)
        {
            if (!string.IsNullOrEmpty(right))
            {
                // Needs at least one digit after "0x". Text without the prefix, or that fails the
                // hex parse, is returned as given.
                if (right.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && right.Length > 2)
                {
                    string _right = right.Substring(2);
                    long l;
                    if (long.TryParse(_right, NumberStyles.HexNumber, null, out l))
                    {
                        return l.ToString(CultureInfo.CurrentCulture);
                    }
                }
            }
            return right;
        }

        /// <summary>
        /// 権限が含まれているかどうか判断
        /// </summary>
        /// <typeparam name="TEnum">列挙</typeparam>
        /// <param name="source">比較元文字列</param>
        /// <param name="right">判定対象</param>
        /// <returns>含まれている場合はtrue</returns>
        private static bool HasRight<TEnum>(string source, TEnum right)
             where TEnum : struct
        {
            if (string.IsNullOrEmpty(source))
            {
                return false;
            }

            TEnum value = new TEnum();
            // Parsed again from text rather than cast, so both the decimal output of
            // ConvertAccessRightsFileSystem and flag names work. Unparseable text gives false.
            if (!Enum.TryParse(source, true, out value))
            {
                return false;
            }

            // The unboxing casts succeed only when TEnum's underlying type is long, as for the
            // nested FileSystemRights. An enum with another underlying type would throw
            // InvalidCastException here.
            long val = (long)(object)value;
            long rightL = (long)(object)right;
            // True only if every bit of right is set, so a right of None (0) is always found in
            // parseable text.
            if ((val & rightL) == rightL)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 親から継承する権限と子に継承する権限です
        /// </summary>
        [Flags]
        public enum AccessRuleApplied
        {
            /// <summary>
            /// 権限なし
            /// </summary>
            None = 0,
            /// <summary>
            /// このフォルダのみ
            /// </summary>
            ThisFolder = 1,
            /// <summary>
            /// サブフォルダのみ
            /// </summary>
            SubFolder = 2,
            /// <summary>
            /// ファイルのみ
            /// </summary>
            Files = 4,
        }

        /// <summary>
        /// ファイルシステム用権限
        /// </summary>
        [Flags]
        public enum FileSystemRights : long
        {
            /// <summary>
            /// 権限なし
            /// </summary>
            None = 0,
            /// <summary>
            /// ファイルデータまたはディレクトリの一覧表示
            /// </summary>
            ReadData = 1,
            /// <summary>
            /// ファイルデータまたはディレクトリの一覧表示
            /// </summary>
            ListDirectory = ReadData,
            /// <summary>
            /// ファイルの作成
            /// </summary>
            CreateFiles = 2,
            /// <summary>
            /// ファイルの作成
            /// </summary>
            WriteData = CreateFiles,
            /// <summary>
            /// フォルダの作成
            /// </summary>
            AppendData = 4,
            /// <summary>
            /// フォルダの作成
            /// </summary>
            CreateDirectories = AppendData,
            /// <summary>
            /// ディレクトリの拡張属性の読み取り
            /// </summary>
            ReadExtendedAttributes = 8,
            /// <summary>
            /// ディレクトリの拡張属性の、作成および書き込み
            /// </summary>
            WriteExtendedAttributes = 16,
            /// <summary>
            /// 実行
            /// </summary>
            ExecuteFile = 32,
            /// <summary>
            /// 実行
            /// </summary>
            Traverse = ExecuteFile,
            /// <summary>
            /// サブフォルダとファイルの削除
            /// </summary>
            DeleteSubdirectoriesAndFiles = 64,
            /// <summary>
            /// 属性の読み取り
            /// </summary>
            ReadAttributes = 128,
            /// <summary>
            /// 属性の書き込み
            /// </summary>
            WriteAttributes = 256,
            /// <summary>
            /// 書き込み
            /// </summary>
            Write = CreateFiles | AppendData | WriteAttributes | WriteExtendedAttributes,
            /// <summary>
            /// 削除
            /// </summary>
            Delete = 0x10000,
            /// <summary>
            /// 読み取りアクセス許可
            /// </summary>
            ReadPermissions = 0x20000,
            /// <summary>
            /// 読み取り
            /// </summary>
            Read = ReadData | ReadAttributes | ReadExtendedAttributes | ReadPermissions,
            /// <summary>
            /// 読み取りと実行
            /// </summary>
            ReadAndExecute = ReadData | ReadAttributes | ReadExtendedAttributes | ExecuteFile | ReadPermissions,
            /// <summary>
            /// 変更
            /// </summary>
            Modify = ReadData | CreateFiles | AppendData | ReadExtendedAttributes | WriteExtendedAttributes | ExecuteFile | ReadAttributes | WriteAttributes | Delete | ReadPermissions,
            /// <summary>
            /// アクセス許可の変更
            /// </summary>
            ChangePermissions = 0x40000,
            /// <summary>
            /// 所有権の取得
            /// </summary>
            TakeOwnership = 0x80000,
            /// <summary>
            /// 低レベル待機
            /// </summary>
            Synchronize = 0x100000,
            /// <summary>
            /// フルコントロール
            /// </summary>
            FullControl = ReadData | CreateFiles | AppendData | ReadExtendedAttributes | WriteExtendedAttributes | ExecuteFile | DeleteSubdirectoriesAndFiles | ReadAttributes | WriteAttributes | Delete | ReadPermissions | Synchronize | ChangePermissions | TakeOwnership,
            /// <summary>
            /// ファイル読み取りと実行権限
            /// </summary>
            GX = ReadAttributes | ExecuteFile | Synchronize | ReadPermissions,
            /// <summary>
            /// ファイル読み取り
            /// </summary>
            GR = ReadData | ReadAttributes | ReadExtendedAttributes | ReadPermissions | Synchronize,
            /// <summary>
            /// ファイル書き込み
            /// </summary>
            GW = CreateFiles | AppendData | WriteExtendedAttributes | WriteAttributes | ReadPermissions | Synchronize,
            /// <summary>
            /// ファイルフルコントロール
            /// </summary>
            GA = FullControl,
        }

        /// <summary>
        /// Names bits of an SDDL access mask; ConvertAccessRightsFileSystem parses input against
        /// it. The top four are generic bits that it expands into file-right sets. The others are
        /// single bits or combinations that are ORed into the result as they are.
        /// </summary>
        [Flags]
        public enum SddlRights : long
        {
            /// <summary>
            /// These generic bits lie outside the bits used by the nested FileSystemRights. GA maps
            /// to FullControl, and GR, GW and GX to the like-named FileSystemRights sets.
            /// </summary>
            GR = 0x80000000,
            GW = 0x40000000,
            GX = 0x20000000,
            GA = 0x10000000,
            /// <summary>
            /// 所有権
            /// </summary>
            WO = 0x00080000,
            /// <summary>
            /// WD, RC and SD use the same bits as ChangePermissions, ReadPermissions and Delete in
            /// the nested FileSystemRights, so they keep that meaning after conversion.
            /// </summary>
            WD = 0x00040000,
            RC = 0x00020000,
            SD = 0x00010000,
            /// <summary>
            /// フルコントロール(Full Access)
            /// </summary>
            FA = 0x001F01FF,
            /// <summary>
            /// ファイル読み取りと実行権限
            /// </summary>
            FX = 0x001200A0,
            /// <summary>
            /// ファイル書き込み
            /// </summary>
            FW = 0x00120116,
            /// <summary>
            /// ファイル読み取り権限
            /// </summary>
            FR = 0x00120089,
            /// <summary>
            /// フルコントロール(Full Access)
            /// </summary>
            KA = 0x000F003F,
            /// <summary>
            /// レジストリ読み取り
            /// </summary>
            KR = 0x00020019,
            /// <summary>
            /// レジストリ読み取りと実行
            /// </summary>
            KX = 0x00020019,
            /// <summary>
            /// レジストリ書き込み
            /// </summary>
            KW = 0x00020006,
            /// <summary>
            /// 参照
            /// </summary>
            CR = 0x00000100,
            /// <summary>
            /// 検出
            /// </summary>
            LO = 0x00000080,
            /// <summary>
            /// 削除
            /// </summary>
            DT = 0x00000040,
            /// <summary>
            /// 書き込みプロパティ
            /// </summary>
            WP = 0x00000020,
            /// <summary>
            /// 読み取りプロパティ
            /// </summary>
            RP = 0x00000010,
            /// <summary>
            /// 自己書き込み
            /// </summary>
            SW = 0x00000008,
            /// <summary>
            /// リスト コンテンツ
            /// </summary>
            LC = 0x00000004,
            /// <summary>
            /// 子を作成
            /// </summary>
            DC = 0x00000002,
            /// <summary>
            /// コンテンツを作成
            /// </summary>
            CC = 0x00000001,
            /// <summary>
            /// なし
            /// </summary>
            None = 0,
        }

        /// <summary>
        /// 文字列取得用の正規表現
        /// </summary>
        private static readonly Regex AppliedRegex = new Regex(@"^\[([^\[\]]*)\]\[([^\[\]]*)\]$", RegexOptions.IgnoreCase);
    }
}
