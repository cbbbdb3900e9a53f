/*
 * Stand-in for the maker's libepub.dll. It is built as libepub.so beside Bookshelf.exe and linked
 * against Debian's libepub (ebook-tools), which does the real work of epub_open, epub_close and
 * epub_get_metadata. Only the four functions that Debian's library lacks are written here, from
 * their callers in EpubFile.cs and WritingBookData.cs.
 */
#include <stdlib.h>
#include <string.h>
#include <epub.h>
#include <libxml/parser.h>
#include <libxml/tree.h>

/* Parses a file of the archive, or returns NULL. */
static xmlDocPtr read_xml(struct epub *epub, const char *name)
{
    char *data = NULL;
    int size = epub_get_ocf_file(epub, name, &data);
    xmlDocPtr doc = NULL;
    if (data != NULL && size > 0)
        doc = xmlReadMemory(data, size, name, NULL, XML_PARSE_NONET | XML_PARSE_NOERROR | XML_PARSE_NOWARNING);
    free(data);
    return doc;
}

/* The first element named name under node, in document order, for which attr holds value
   (any element of that name when attr is NULL). */
static xmlNodePtr find(xmlNodePtr node, const char *name, const char *attr, const char *value)
{
    for (; node != NULL; node = node->next) {
        if (node->type != XML_ELEMENT_NODE)
            continue;
        if (xmlStrcmp(node->name, BAD_CAST name) == 0) {
            if (attr == NULL)
                return node;
            xmlChar *v = xmlGetProp(node, BAD_CAST attr);
            int hit = v != NULL && xmlStrcmp(v, BAD_CAST value) == 0;
            xmlFree(v);
            if (hit)
                return node;
        }
        xmlNodePtr found = find(node->children, name, attr, value);
        if (found != NULL)
            return found;
    }
    return NULL;
}

/* The value of the node's attribute, malloc'd, or NULL when the node or the attribute is missing. */
static char *dup_prop(xmlNodePtr node, const char *name)
{
    xmlChar *value = node != NULL ? xmlGetProp(node, BAD_CAST name) : NULL;
    char *copy = value != NULL ? strdup((const char *)value) : NULL;
    xmlFree(value);
    return copy;
}

/* The full path of the OPF file that META-INF/container.xml names, malloc'd, or NULL. */
static char *opf_file(struct epub *epub)
{
    xmlDocPtr doc = read_xml(epub, "META-INF/container.xml");
    if (doc == NULL)
        return NULL;
    char *path = dup_prop(find(xmlDocGetRootElement(doc), "rootfile", NULL, NULL), "full-path");
    xmlFreeDoc(doc);
    return path;
}

/* The folder of the OPF file, ending in '/', or "" at the archive's root. */
EPUB_EXPORT char *epub_get_opf_path(struct epub *epub)
{
    static char folder[4096];
    char *path = opf_file(epub);
    folder[0] = '\0';
    if (path == NULL)
        return NULL;
    char *slash = strrchr(path, '/');
    if (slash != NULL && (size_t)(slash - path) + 1 < sizeof folder) {
        memcpy(folder, path, slash - path + 1);
        folder[slash - path + 1] = '\0';
    }
    free(path);
    return folder;
}

/* True when the space-separated list holds word. */
static int has_word(const xmlChar *list, const char *word)
{
    size_t n = strlen(word);
    const char *p = (const char *)list;
    while (p != NULL && *p != '\0') {
        while (*p == ' ')
            p++;
        if (strncmp(p, word, n) == 0 && (p[n] == ' ' || p[n] == '\0'))
            return 1;
        p = strchr(p, ' ');
    }
    return 0;
}

/* The manifest href of the cover image, as the OPF writes it, malloc'd; NULL when there is none. */
EPUB_EXPORT char *epub_get_cover_image(struct epub *epub)
{
    char *opf = opf_file(epub);
    xmlDocPtr doc = opf != NULL ? read_xml(epub, opf) : NULL;
    free(opf);
    if (doc == NULL)
        return NULL;
    xmlNodePtr root = xmlDocGetRootElement(doc);
    xmlNodePtr item = NULL;

    /* EPUB 2: <meta name="cover" content="item id"/> */
    xmlNodePtr meta = find(root, "meta", "name", "cover");
    char *id = dup_prop(meta, "content");
    if (id != NULL)
        item = find(root, "item", "id", id);
    free(id);

    /* EPUB 3: <item properties="cover-image"/> */
    xmlNodePtr manifest = find(root, "manifest", NULL, NULL);
    for (xmlNodePtr c = manifest != NULL ? manifest->children : NULL; c != NULL && item == NULL; c = c->next) {
        xmlChar *props = c->type == XML_ELEMENT_NODE ? xmlGetProp(c, BAD_CAST "properties") : NULL;
        if (props != NULL && has_word(props, "cover-image"))
            item = c;
        xmlFree(props);
    }

    char *href = dup_prop(item, "href");
    xmlFreeDoc(doc);
    return href;
}

EPUB_EXPORT void epub_free_cover_image_path(char *path)
{
    free(path);
}

/* Frees what epub_get_metadata returned: size strings and the array. */
EPUB_EXPORT void epub_free_metadata(unsigned char **data, int size)
{
    for (int i = 0; i < size; i++)
        free(data[i]);
    free(data);
}
