/*
 * Stores content streams under integer ids and links string ids to content ids, many to many.
 * Subclasses supply storage, lookup, encoding and decoding. The base holds only the HasChanged
 * flag, which subclasses set, and raises DataChanged through OnDataChanged.
 * RemoveContent(ContentStream) reads the stream's Id and forwards to the abstract id overload.
 */
using System.Collections.Generic;
using System.IO;
using System;
using Telvinia.Component;

namespace Telvinia.Data.Base {
    public abstract class CtxInfoAbs {
        public event EventHandler DataChanged;

        public bool HasChanged { get; protected set; }

        public abstract int Count { get; }

        public abstract ContentStream GetContent(int id);
        public abstract List<ContentStream> GetReferencedContent(int stringid);

        public abstract ContentStream CreateContent();
        public abstract void StoreContent(ContentStream content);
        /// <summary>
        /// Reads content.Id before the abstract overload runs, so a null argument throws
        /// NullReferenceException here.
        /// </summary>
        public void RemoveContent(ContentStream content) { RemoveContent(content.Id); }

        public abstract void StoreFiles(System.Collections.Generic.ICollection<string> files, PrgSinkIF bg);

        public abstract void SetContentReference(int stringid, int contentid);
        public abstract void RemoveContentReference(int stringid, int contentid);

        public abstract CtxTbl GetAllContent();
        public abstract List<ContentStream> GetAllContentAsList();
        /// <summary>Gets a Dictionary that maps the content IDs to the string IDs that reference them.</summary>
        public abstract Dictionary<int, List<int>> GetContentReferences();

        public abstract object Encode(Stream data);
        public abstract Stream Decode(object data);

        public abstract void RemoveContent(int cid);

        protected CtxInfoAbs() { }

        protected virtual void OnDataChanged() {
            // With no subscribers nothing is raised.
            if (DataChanged != null) { DataChanged(this, EventArgs.Empty); }
        }
    }
}
