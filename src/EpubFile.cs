/*
 * Wraps the native libepub library so managed code can open an EPUB and read its metadata, cover
 * path and OPF path. An EpubFile holds one native handle. Open or the file-name constructor sets
 * it, every getter checks it first, and Close releases it and zeroes it. Each getter copies the
 * native NUL-terminated UTF-8 strings into managed strings before any memory is freed. Dispose is
 * an explicit interface member, so callers release the handle through using or a cast to
 * IDisposable; the finalizer closes it otherwise.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace prireVan
{
    /// <summary>
    /// EPUB メタ情報フィールドの内容の種別を指定します。
    /// </summary>
    enum EpubMetadataType
    {
        /// <summary>
        /// 識別子を取得します。
        /// </summary>
        Id = 0,
        /// <summary>
        /// タイトルを取得します。
        /// </summary>
        Title,
        /// <summary>
        /// 作成者名を取得します。
        /// </summary>
        Creator,
        /// <summary>
        /// 貢献者名を取得します。
        /// </summary>
        Contrib,
        /// <summary>
        /// Members take consecutive values from Id = 0 (Subject is 4), and the value is passed
        /// straight to epub_get_metadata, so inserting or reordering members changes which field
        /// the library returns.
        /// </summary>
        Subject,
        /// <summary>
        /// 出版社を取得します。
        /// </summary>
        Publisher,
        /// <summary>
        /// 内容の説明を取得します。
        /// </summary>
        Description,
        /// <summary>
        /// 日付情報を取得します。
        /// </summary>
        Date,
        Type,
        Format,
        Source,
        Lang,
        Relation,
        Coverage,
        Rights,
        /// <summary>
        /// GetEPUBData stores the joined Meta values in COVERIMAGE for a short time.
        /// </summary>
        Meta,
    }

    /// <summary>
    /// EPUB ファイルを扱う機能を提供します。
    /// </summary>
    sealed class EpubFile : IDisposable
    {
        /// <summary>
        /// IntPtr.Zero means no file is open, which IsOpened and Close both depend on.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IntPtr _epub;

        [DllImport("libepub.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr epub_open(Byte[] fileName, int isDebug);

        [DllImport("libepub.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int epub_close(IntPtr epub);

        /// <summary>
        /// size receives the number of string pointers in the returned array.
        /// </summary>
        [DllImport("libepub.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr epub_get_metadata(IntPtr epub, EpubMetadataType type, out int size);

        [DllImport("libepub.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void epub_free_metadata(IntPtr metadata, int size);

        [DllImport("libepub.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr epub_get_cover_image(IntPtr epub);

        [DllImport("libepub.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void epub_free_cover_image_path(IntPtr path);

        [DllImport("libepub.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr epub_get_opf_path(IntPtr epub);

        /// <summary>
        /// <see cref="EpubFile"/> クラスのインスタンスを初期化します。
        /// </summary>
        public EpubFile()
        {
        }

        /// <summary>
        /// <paramref name="fileName"/> で指定した EPUB ファイルを開き、 <see cref="EpubFile"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="fileName">読み込む EPUB ファイル名</param>
        public EpubFile(string fileName)
        {
            // The file name is handed to libepub as its UTF-8 bytes with a terminating NUL.
            var isOpened = this.Open(Encoding.UTF8.GetBytes(fileName + "\0"));
            if (!isOpened) throw new ArgumentException(
                $"'{fileName}' を開けません。"
            );
        }

        /// <summary>
        /// Releases the native handle when the object was never disposed.
        /// </summary>
        ~EpubFile()
        {
            this.Close();
        }

        /// <summary>
        /// EPUB ファイルが開かれているかどうかを取得します。
        /// </summary>
        public bool IsOpened
        {
            [DebuggerStepThrough]
            get { return this._epub != IntPtr.Zero; }
        }

        /// <summary>
        /// <paramref name="fileName"/> で指定した EPUB ファイルを開きます。
        /// </summary>
        /// <param name="fileName">読み込む EPUB ファイル名</param>
        /// <returns><paramref name="fileName"/> で指定した EPUB ファイルが開かれたかどうかを示す値。</returns>
        public bool Open(Byte[] fileName)
        {
            // The handle is assigned and tested in one step; a zero handle from libepub means the
            // open failed.
            return (this._epub = epub_open(fileName, 0)) != IntPtr.Zero;
        }

        /// <summary>
        /// 現在開いている EPUB ファイルを閉じます。
        /// </summary>
        public void Close()
        {
            // The zero check lets Close run more than once, for example from Dispose and then the
            // finalizer, without closing twice.
            if (this._epub == IntPtr.Zero) return;
            epub_close(this._epub);
            this._epub = IntPtr.Zero;
        }

        /// <summary>
        /// <paramref name="type"/> で指定した情報を取得します。
        /// </summary>
        /// <param name="type">取得するメタ情報の種別</param>
        /// <returns>取得したメタ情報。</returns>
        public List<string> GetMetaData(EpubMetadataType type)
        {
            // Every getter refuses to run on a closed handle rather than passing zero to the
            // library.
            if (!this.IsOpened) throw new InvalidOperationException(
                "epub ファイルが開かれていません。"
            );

            var returnValue = new List<string>();

            int size;
            // A zero pointer means no values of that type, and an empty list is returned.
            IntPtr p = epub_get_metadata(this._epub, type, out size);
            if (p != IntPtr.Zero)
            {
                for (int i = 0; i < size; ++i)
                {
                    // Slot i is read at offset i × IntPtr.Size, one native pointer per slot.
                    IntPtr data = Marshal.ReadIntPtr(p, i * IntPtr.Size);
                    // Null slots are skipped, so the list can hold fewer than size strings.
                    if (data == IntPtr.Zero) continue;
                    using (var ms = new MemoryStream())
                    {
                        int count = 0;
                        while (true)
                        {
                            // Bytes are copied one at a time until the NUL terminator, which is
                            // not included.
                            byte x = Marshal.ReadByte(data, count++);
                            if (x == 0) break;
                            ms.WriteByte(x);
                        }
                        returnValue.Add(Encoding.UTF8.GetString(ms.ToArray()));
                    }
                }
                // The native array is freed only after every string has been copied out of it.
                epub_free_metadata(p, size);
            }
            return returnValue;
        }

        /// <summary>
        /// カバー画像のパスを取得します。
        /// </summary>
        /// <returns>カバー画像のパス。</returns>
        public string GetCoverImage()
        {
            // Stays null when libepub reports no cover, and callers must allow for that.
            var retVal = default(string);
            if (!this.IsOpened) throw new InvalidOperationException("epub ファイルが開かれていません。");

            IntPtr p = epub_get_cover_image(this._epub);
            if (p != IntPtr.Zero)
            {
                using (var ms = new MemoryStream())
                {
                    int count = 0;
                    while (true)
                    {
                        byte x = Marshal.ReadByte(p, count++);
                        if (x == 0) break;
                        ms.WriteByte(x);
                    }
                    retVal = Encoding.UTF8.GetString(ms.ToArray());
                }
                // The native path is freed after the managed copy is made.
                epub_free_cover_image_path(p);
            }
            return retVal;
        }

        /// <summary>
        /// OPFファイルのパス取得
        /// </summary>
        /// <returns>開かれているEPUBのOPFファイルのパス</returns>
        public string GetOpfPath()
        {
            var retVal = default(string);
            if (!this.IsOpened) throw new InvalidOperationException("epub ファイルが開かれていません。");

            // A zero pointer from the library leaves the result null.
            IntPtr p = epub_get_opf_path(this._epub);
            if (p != IntPtr.Zero)
            {
                using (var ms = new MemoryStream())
                {
                    int count = 0;
                    while (true)
                    {
                        byte x = Marshal.ReadByte(p, count++);
                        if (x == 0) break;
                        ms.WriteByte(x);
                    }
                    retVal = Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            return retVal;
        }

        void IDisposable.Dispose()
        {
            this.Close();
            // Once the handle is closed here, the finalizer has nothing left to do, so it is
            // skipped.
            GC.SuppressFinalize(this);
        }
    }
}
