/*
 * Defines a typed ADO.NET DataSet that holds seven tables: search words, folder history, file-type
 * history, an extension-to-encoding map, key/value settings, search results and a code-page list.
 * The generic Table<TRow> base builds its columns from alternating name/type arguments and
 * overrides row creation, so every row a table makes is its own row class; this is what lets the
 * typed indexer and Add methods cast safely. Each concrete table only passes its schema and wraps
 * Add with typed parameters. Each row class reads and writes its columns by name with casts. The
 * constructor registers every table with the set, so binding sources can find a table by its name.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace kFinder2
{
    /// <summary>
    /// 検索語、履歴、拡張子と文字コードの対応表、設定、検索結果、コードページを持つデータセット
    /// </summary>
    public class DataSet : System.Data.DataSet
    {
        // 検索語
        public tFindWordDataTable tFindWord = new tFindWordDataTable();

        // 対象フォルダの履歴
        public tDirHistoryDataTable tDirHistory = new tDirHistoryDataTable();

        // ファイルの種類の履歴
        public tFileTypeHistoryDataTable tFileTypeHistory = new tFileTypeHistoryDataTable();

        // 拡張子と文字コードの対応表
        public tExtTypeDataTable tExtType = new tExtTypeDataTable();

        // ユーザーの設定
        public tOptionDataTable tOption = new tOptionDataTable();

        // 検索結果
        public tFileListDataTable tFileList = new tFileListDataTable();

        // コードページの一覧
        public Table<DataRow> tCodePage = new Table<DataRow>("tCodePage", "Code", typeof(int), "Name", typeof(string));

        /// <summary>
        /// The table fields are built before this body runs, so AddRange registers the seven
        /// finished tables; a BindingSource with DataMember "tExtType" resolves through this
        /// collection by that name.
        /// </summary>
        public DataSet()
        {
            this.DataSetName = "DataSet";
            this.Tables.AddRange(new DataTable[] { tFindWord, tDirHistory, tFileTypeHistory, tExtType, tOption, tFileList, tCodePage });
        }

        /// <summary>
        /// 型付きテーブルの共通部分（列の定義、行の取り出し、行の列挙）
        /// </summary>
        public class Table<TRow> : DataTable, IEnumerable where TRow : DataRow
        {
            // columns は列名と型の組
            public Table(string name, params object[] columns) : base(name)
            {
                // Arguments are read in pairs: name at i, type at i+1. For example ("Text",
                // typeof(string), "Regular", typeof(bool)) makes two columns. An odd count reads
                // past the end and throws, and a wrongly typed argument fails its cast.
                for (int i = 0; i < columns.Length; i += 2)
                {
                    this.Columns.Add((string)columns[i], (Type)columns[i + 1]);
                }
            }

            /// <summary>
            /// The cast holds because NewRowFromBuilder creates every row as TRow; an index outside
            /// the row count throws from Rows.
            /// </summary>
            public TRow this[int index]
            {
                get { return (TRow)this.Rows[index]; }
            }

            /// <summary>
            /// Yields rows as plain objects from the row collection; a foreach that declares TRow
            /// casts each one.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Values go in column order. Rows.Add builds the row through NewRowFromBuilder,
            /// appends it and returns it, so the cast succeeds. Missing trailing values leave their
            /// columns at defaults, and extra values throw.
            /// </summary>
            protected TRow Add(params object[] values)
            {
                return (TRow)this.Rows.Add(values);
            }

            /// <summary>
            /// Reports TRow as the row type, matching the instances that NewRowFromBuilder returns.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // NonPublic is included because the row constructors are protected internal. TRow
                // must declare a constructor taking a DataRowBuilder, or CreateInstance throws.
                return (DataRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { builder }, null);
            }
        }

        public class tFindWordDataTable : Table<tFindWordRow>
        {
            /// <summary>
            /// Regular marks whether Text is a regular expression or a literal word.
            /// </summary>
            public tFindWordDataTable() : base("tFindWord", "Text", typeof(string), "Regular", typeof(bool)) { }

            public tFindWordRow AddtFindWordRow(string Text, bool Regular)
            {
                return Add(Text, Regular);
            }
        }

        public class tFindWordRow : DataRow
        {
            protected internal tFindWordRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// A DBNull cell makes this cast throw InvalidCastException, and the same holds for
            /// every typed getter in this file.
            /// </summary>
            public string Text { get { return (string)this["Text"]; } }

            public bool Regular { get { return (bool)this["Regular"]; } }
        }

        public class tDirHistoryDataTable : Table<tDirHistoryRow>
        {
            public tDirHistoryDataTable() : base("tDirHistory", "Text", typeof(string)) { }

            public tDirHistoryRow AddtDirHistoryRow(string Text)
            {
                return Add(Text);
            }
        }

        public class tDirHistoryRow : DataRow
        {
            protected internal tDirHistoryRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// The setter writes through the row indexer, so the change is recorded on the row and
            /// seen by anything bound to the table.
            /// </summary>
            public string Text { get { return (string)this["Text"]; } set { this["Text"] = value; } }
        }

        public class tFileTypeHistoryDataTable : Table<tFileTypeHistoryRow>
        {
            public tFileTypeHistoryDataTable() : base("tFileTypeHistory", "Text", typeof(string)) { }

            public tFileTypeHistoryRow AddtFileTypeHistoryRow(string Text)
            {
                return Add(Text);
            }
        }

        // 列は対象フォルダの履歴と同じ
        public class tFileTypeHistoryRow : tDirHistoryRow
        {
            /// <summary>
            /// Passes the builder up, so the inherited Text accessor reads this table's own Text
            /// column by name.
            /// </summary>
            protected internal tFileTypeHistoryRow(DataRowBuilder rb) : base(rb) { }
        }

        public class tExtTypeDataTable : Table<tExtTypeRow>
        {
            /// <summary>
            /// Code is stored as an int and CodeName as text. The options grid shows only Extension
            /// and CodeName, so the two must be kept in step by whoever writes them.
            /// </summary>
            public tExtTypeDataTable() : base("tExtType", "Extension", typeof(string), "Code", typeof(int), "CodeName", typeof(string)) { }

            public tExtTypeRow AddtExtTypeRow(string Extension, int Code, string CodeName)
            {
                return Add(Extension, Code, CodeName);
            }
        }

        public class tExtTypeRow : DataRow
        {
            protected internal tExtTypeRow(DataRowBuilder rb) : base(rb) { }

            public string Extension { get { return (string)this["Extension"]; } set { this["Extension"] = value; } }

            public int Code { get { return (int)this["Code"]; } set { this["Code"] = value; } }

            public string CodeName { get { return (string)this["CodeName"]; } set { this["CodeName"] = value; } }
        }

        public class tOptionDataTable : Table<tOptionRow>
        {
            /// <summary>
            /// Every setting is stored as a pair of strings.
            /// </summary>
            public tOptionDataTable() : base("tOption", "Key", typeof(string), "Value", typeof(string)) { }

            public tOptionRow AddtOptionRow(string Key, string Value)
            {
                return Add(Key, Value);
            }
        }

        public class tOptionRow : DataRow
        {
            protected internal tOptionRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Both accessors are read-only, so a setting can only be changed through the untyped
            /// indexer or by adding a row.
            /// </summary>
            public string Key { get { return (string)this["Key"]; } }

            public string Value { get { return (string)this["Value"]; } }
        }

        public class tFileListDataTable : Table<tFileListRow>
        {
            /// <summary>
            /// Six columns per result; the argument order here is the value order AddtFileListRow
            /// passes to Add.
            /// </summary>
            public tFileListDataTable() : base("tFileList", "Name", typeof(string), "Code", typeof(int), "CodeName", typeof(string), "Calc", typeof(string), "And", typeof(bool), "Or", typeof(bool)) { }

            public tFileListRow AddtFileListRow(string Name, int Code, string CodeName, string Calc, bool And, bool Or)
            {
                return Add(Name, Code, CodeName, Calc, And, Or);
            }
        }

        public class tFileListRow : DataRow
        {
            protected internal tFileListRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Name has no setter, while Code, CodeName, Calc, And and Or can be rewritten after
            /// the row is added.
            /// </summary>
            public string Name { get { return (string)this["Name"]; } }

            public int Code { get { return (int)this["Code"]; } set { this["Code"] = value; } }

            public string CodeName { get { return (string)this["CodeName"]; } set { this["CodeName"] = value; } }

            public string Calc { get { return (string)this["Calc"]; } set { this["Calc"] = value; } }

            public bool And { get { return (bool)this["And"]; } set { this["And"] = value; } }

            public bool Or { get { return (bool)this["Or"]; } set { this["Or"] = value; } }
        }
    }
}
