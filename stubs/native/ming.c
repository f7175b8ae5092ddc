/* Stand-in for the Ming SWF library (libming), which Debian no longer ships: the entries the
 * editor's SWF export calls, compiled with the rest of stubs/native into libawnative.so. It
 * writes a real SWF (version 6): the header with the stage size, rate and frame count; per
 * SWFMovie_add of a JPEG bitmap a DefineBitsJPEG2, a DefineShape filled with it (clipped bitmap
 * fill, one pixel = 20 twips) and a PlaceObject2 at depth 1 that replaces what was there; a
 * ShowFrame per SWFMovie_nextFrame; an MP3 sound stream as a SoundStreamHead2 in the frame where
 * it was set and, per frame after it, a SoundStreamBlock of the MP3 frames that reach the
 * frame's end. "FWS" is written uncompressed; with a compression level above 0 it is "CWS", the
 * body zlib-compressed through the system's libz.so.1 (loaded when needed, so the build needs no
 * zlib headers; without it the file is written uncompressed).
 *
 * Unlike Ming, the bitmap and sound constructors read their whole file at once, so the caller
 * may close it right after. Handles come from new (awnative.c), below 2 GiB, since the editor
 * keeps them in 32-bit fields. SWFMovie_save takes a UTF-16 file name, as the editor declares it;
 * _wfopen, the MSVC runtime's UTF-16 fopen, is here too. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

extern void *new(uint32_t size);
extern void delete(void *p);

enum { MING_MOVIE = 0x4d4f5631, MING_BITMAP = 0x424d5031, MING_SOUND = 0x534e4431, MING_ITEM = 0x49544d31 };

typedef struct {
	uint8_t *data;
	size_t len, cap;
	uint32_t bits;
	int nbits;
} buf;

typedef struct {
	int type;
	uint8_t *jpeg;
	size_t len;
	int width, height;
} bitmap;

typedef struct {
	int type;
	uint8_t *mp3;
	size_t len, pos;
	int rate, stereo, frame_samples;
	long long sent;
} sound;

typedef struct item {
	int type;
	struct item *next;
} item;

typedef struct {
	int type;
	float rate, width, height;
	buf tags;
	int frames, next_id, placed;
	sound *stream;
	int stream_frame;
	item *items;
} movie;

static int compression_level = -1;

static void put(buf *b, const void *p, size_t n)
{
	if (b->len + n > b->cap) {
		size_t cap = b->cap ? b->cap : 4096;
		while (cap < b->len + n)
			cap *= 2;
		b->data = realloc(b->data, cap);
		b->cap = cap;
	}
	memcpy(b->data + b->len, p, n);
	b->len += n;
}

static void u8(buf *b, unsigned v)
{
	uint8_t c = (uint8_t)v;
	put(b, &c, 1);
}

static void u16(buf *b, unsigned v)
{
	u8(b, v & 0xff);
	u8(b, (v >> 8) & 0xff);
}

static void u32(buf *b, uint32_t v)
{
	u16(b, v & 0xffff);
	u16(b, v >> 16);
}

/* Bit fields, most significant bit first; flush pads the last byte with zeros. */
static void bits(buf *b, uint32_t v, int n)
{
	while (n-- > 0) {
		b->bits = (b->bits << 1) | ((v >> n) & 1);
		if (++b->nbits == 8) {
			u8(b, b->bits);
			b->bits = 0;
			b->nbits = 0;
		}
	}
}

static void flush(buf *b)
{
	if (b->nbits)
		bits(b, 0, 8 - b->nbits);
}

/* Bits a signed field needs to hold v. */
static int sbits(int32_t v)
{
	int n = 1;
	while (v < -(1 << (n - 1)) || v >= (1 << (n - 1)))
		n++;
	return n;
}

static void rect(buf *b, int32_t xmin, int32_t xmax, int32_t ymin, int32_t ymax)
{
	int n = sbits(xmin);
	if (sbits(xmax) > n) n = sbits(xmax);
	if (sbits(ymin) > n) n = sbits(ymin);
	if (sbits(ymax) > n) n = sbits(ymax);
	bits(b, n, 5);
	bits(b, xmin, n);
	bits(b, xmax, n);
	bits(b, ymin, n);
	bits(b, ymax, n);
	flush(b);
}

static void tag(buf *b, int code, const buf *body)
{
	size_t n = body ? body->len : 0;
	if (n < 63 && code != 21) {
		u16(b, code << 6 | n);
	} else {
		u16(b, code << 6 | 63);
		u32(b, n);
	}
	if (n)
		put(b, body->data, n);
}

static void dispose(buf *b)
{
	free(b->data);
	memset(b, 0, sizeof *b);
}

static int read_all(FILE *f, uint8_t **data, size_t *len)
{
	buf b = { 0 };
	uint8_t chunk[65536];
	size_t n;
	if (!f)
		return 0;
	while ((n = fread(chunk, 1, sizeof chunk, f)) > 0)
		put(&b, chunk, n);
	*data = b.data;
	*len = b.len;
	return b.len > 0;
}

/* UTF-16 (as the editor passes file names) to a malloc'd UTF-8 string. */
static char *utf8(const uint16_t *s)
{
	size_t n = 0;
	while (s[n])
		n++;
	char *out = malloc(n * 3 + 1), *o = out;
	for (size_t i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xd800 && c < 0xdc00 && i + 1 < n && s[i + 1] >= 0xdc00 && s[i + 1] < 0xe000)
			c = 0x10000 + ((c - 0xd800) << 10) + (s[++i] - 0xdc00);
		if (c < 0x80) {
			*o++ = c;
		} else if (c < 0x800) {
			*o++ = 0xc0 | c >> 6;
			*o++ = 0x80 | (c & 0x3f);
		} else if (c < 0x10000) {
			*o++ = 0xe0 | c >> 12;
			*o++ = 0x80 | ((c >> 6) & 0x3f);
			*o++ = 0x80 | (c & 0x3f);
		} else {
			*o++ = 0xf0 | c >> 18;
			*o++ = 0x80 | ((c >> 12) & 0x3f);
			*o++ = 0x80 | ((c >> 6) & 0x3f);
			*o++ = 0x80 | (c & 0x3f);
		}
	}
	*o = 0;
	return out;
}

FILE *_wfopen(const uint16_t *path, const uint16_t *mode)
{
	if (!path || !mode)
		return NULL;
	char *p = utf8(path), *m = utf8(mode);
	FILE *f = fopen(p, m);
	free(p);
	free(m);
	return f;
}

int Ming_init(void)
{
	return 0;
}

void Ming_cleanup(void)
{
}

/* The zlib level for saves: above 0 writes "CWS". Returns the previous level. */
int Ming_setSWFCompression(int level)
{
	int previous = compression_level;
	compression_level = level > 9 ? 9 : level;
	return previous;
}

movie *newSWFMovie(void)
{
	movie *m = new(sizeof(movie));
	if (!m)
		return NULL;
	memset(m, 0, sizeof *m);
	m->type = MING_MOVIE;
	m->rate = 12;
	m->width = 320;
	m->height = 240;
	return m;
}

void destroySWFMovie(movie *m)
{
	if (!m || m->type != MING_MOVIE)
		return;
	while (m->items) {
		item *next = m->items->next;
		delete(m->items);
		m->items = next;
	}
	dispose(&m->tags);
	m->type = 0;
	delete(m);
}

void SWFMovie_setRate(movie *m, float rate)
{
	m->rate = rate;
}

void SWFMovie_setDimension(movie *m, float width, float height)
{
	m->width = width;
	m->height = height;
}

/* Width and height from the JPEG's start-of-frame marker; 0 when it is not a JPEG. */
static int jpeg_size(const uint8_t *d, size_t n, int *width, int *height)
{
	if (n < 4 || d[0] != 0xff || d[1] != 0xd8)
		return 0;
	for (size_t i = 2; i + 9 < n;) {
		if (d[i] != 0xff) {
			i++;
			continue;
		}
		int marker = d[i + 1];
		if (marker == 0xff || marker == 0x01 || (marker >= 0xd0 && marker <= 0xd8)) {
			i += marker == 0xff ? 1 : 2;
			continue;
		}
		if (marker >= 0xc0 && marker <= 0xcf && marker != 0xc4 && marker != 0xc8 && marker != 0xcc) {
			*height = d[i + 5] << 8 | d[i + 6];
			*width = d[i + 7] << 8 | d[i + 8];
			return *width > 0 && *height > 0;
		}
		i += 2 + (d[i + 2] << 8 | d[i + 3]);
	}
	return 0;
}

bitmap *newSWFJpegBitmap(FILE *f)
{
	uint8_t *data;
	size_t len;
	int width, height;
	if (!read_all(f, &data, &len))
		return NULL;
	if (!jpeg_size(data, len, &width, &height)) {
		free(data);
		return NULL;
	}
	bitmap *b = new(sizeof(bitmap));
	if (!b) {
		free(data);
		return NULL;
	}
	b->type = MING_BITMAP;
	b->jpeg = data;
	b->len = len;
	b->width = width;
	b->height = height;
	return b;
}

void destroySWFBitmap(bitmap *b)
{
	if (!b || b->type != MING_BITMAP)
		return;
	free(b->jpeg);
	b->type = 0;
	delete(b);
}

/* A bitmap becomes a DefineBitsJPEG2, a rectangle shape filled with it at one pixel to 20 twips,
 * and a PlaceObject2 at depth 1 (the first places, later ones replace the character there). */
item *SWFMovie_add(movie *m, void *block)
{
	bitmap *b = block;
	if (!m || !b || b->type != MING_BITMAP)
		return NULL;
	int32_t w = b->width * 20, h = b->height * 20;
	int n = sbits(w) > sbits(h) ? sbits(w) : sbits(h);
	if (n > 17)                    /* an edge holds at most 17 bits: 3276 pixels */
		return NULL;
	buf t = { 0 };
	int bitmap_id = ++m->next_id, shape_id = ++m->next_id;

	u16(&t, bitmap_id);
	put(&t, b->jpeg, b->len);
	tag(&m->tags, 21, &t);

	t.len = 0;
	u16(&t, shape_id);
	rect(&t, 0, w, 0, h);
	u8(&t, 1);                     /* one fill style: */
	u8(&t, 0x41);                  /* clipped bitmap */
	u16(&t, bitmap_id);
	bits(&t, 1, 1);                /* matrix: scale 20 by 20 (16.16 fixed), no rotation or move */
	bits(&t, 22, 5);
	bits(&t, 20 << 16, 22);
	bits(&t, 20 << 16, 22);
	bits(&t, 0, 1);
	bits(&t, 0, 5);
	flush(&t);
	u8(&t, 0);                     /* no line styles */
	bits(&t, 1, 4);                /* fill and line index bits */
	bits(&t, 0, 4);
	bits(&t, 0x05, 6);             /* style change: fill style 1, move to 0,0 */
	bits(&t, 1, 5);
	bits(&t, 0, 1);
	bits(&t, 0, 1);
	bits(&t, 1, 1);
	int32_t edges[4][2] = { { w, 0 }, { 0, h }, { -w, 0 }, { 0, -h } };
	for (int i = 0; i < 4; i++) {  /* straight vertical or horizontal edges round the rectangle */
		int vertical = edges[i][0] == 0;
		bits(&t, 3, 2);
		bits(&t, n - 2, 4);
		bits(&t, 0, 1);
		bits(&t, vertical, 1);
		bits(&t, vertical ? edges[i][1] : edges[i][0], n);
	}
	bits(&t, 0, 6);                /* end of shape */
	flush(&t);
	tag(&m->tags, 2, &t);

	t.len = 0;
	u8(&t, 0x06 | (m->placed ? 0x01 : 0)); /* has matrix, has character, move when replacing */
	u16(&t, 1);
	u16(&t, shape_id);
	u8(&t, 0);                     /* identity matrix */
	tag(&m->tags, 26, &t);
	dispose(&t);
	m->placed = 1;

	item *it = new(sizeof(item));
	if (!it)
		return NULL;
	it->type = MING_ITEM;
	it->next = m->items;
	m->items = it;
	return it;
}

/* An MP3 frame header: its length in bytes, samples, rate and channels; 0 when it is none. */
static int mp3_frame(const uint8_t *d, size_t n, int *samples, int *rate, int *stereo)
{
	static const int kbps[2][15] = {
		{ 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 },
		{ 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 } };
	static const int rates[3] = { 44100, 48000, 32000 };
	if (n < 4 || d[0] != 0xff || (d[1] & 0xe0) != 0xe0)
		return 0;
	int version = (d[1] >> 3) & 3, layer = (d[1] >> 1) & 3;
	int bitrate = d[2] >> 4, rate_index = (d[2] >> 2) & 3, padding = (d[2] >> 1) & 1;
	if (version == 1 || layer != 1 || bitrate == 0 || bitrate == 15 || rate_index == 3)
		return 0;
	int mpeg1 = version == 3;
	*rate = rates[rate_index] >> (version == 3 ? 0 : version == 2 ? 1 : 2);
	*samples = mpeg1 ? 1152 : 576;
	*stereo = (d[3] >> 6) != 3;
	return (mpeg1 ? 144 : 72) * kbps[!mpeg1][bitrate] * 1000 / *rate + padding;
}

sound *newSWFSoundStream(FILE *f)
{
	uint8_t *data;
	size_t len, pos = 0;
	int samples, rate, stereo, n = 0;
	if (!read_all(f, &data, &len))
		return NULL;
	if (len > 10 && memcmp(data, "ID3", 3) == 0)
		pos = 10 + ((data[6] & 0x7f) << 21 | (data[7] & 0x7f) << 14 | (data[8] & 0x7f) << 7 | (data[9] & 0x7f));
	while (pos < len && !(n = mp3_frame(data + pos, len - pos, &samples, &rate, &stereo)))
		pos++;
	if (!n) {
		free(data);
		return NULL;
	}
	sound *s = new(sizeof(sound));
	if (!s) {
		free(data);
		return NULL;
	}
	memset(s, 0, sizeof *s);
	s->type = MING_SOUND;
	s->mp3 = data;
	s->len = len;
	s->pos = pos;
	s->rate = rate;
	s->stereo = stereo;
	s->frame_samples = samples;
	return s;
}

void destroySWFSoundStream(sound *s)
{
	if (!s || s->type != MING_SOUND)
		return;
	free(s->mp3);
	s->type = 0;
	delete(s);
}

static int rate_code(int rate)
{
	return rate >= 40000 ? 3 : rate >= 20000 ? 2 : rate >= 10000 ? 1 : 0;
}

/* SoundStreamHead2: MP3 at the stream's rate, 16 bit, its channels, samples per frame. */
void SWFMovie_setSoundStream(movie *m, sound *s)
{
	if (!m || !s || s->type != MING_SOUND || m->stream)
		return;
	buf t = { 0 };
	int flags = rate_code(s->rate) << 2 | 2 | s->stereo;
	u8(&t, flags);
	u8(&t, 2 << 4 | flags);
	u16(&t, (unsigned)(s->rate / (m->rate > 0 ? m->rate : 12) + 0.5));
	u16(&t, 0);
	tag(&m->tags, 45, &t);
	dispose(&t);
	m->stream = s;
	m->stream_frame = m->frames;
}

/* The sound's next MP3 frames, up to the end of the frame that is closing, as one block. */
static void sound_block(movie *m)
{
	sound *s = m->stream;
	long long end = (long long)((m->frames - m->stream_frame + 1) * (double)s->rate / m->rate);
	buf t = { 0 };
	int count = 0, samples, rate, stereo, n;
	u16(&t, 0);
	u16(&t, 0);
	while (s->sent < end && s->pos < s->len && (n = mp3_frame(s->mp3 + s->pos, s->len - s->pos, &samples, &rate, &stereo)) > 0) {
		if (s->pos + n > s->len)
			break;
		put(&t, s->mp3 + s->pos, n);
		s->pos += n;
		s->sent += samples;
		count += samples;
	}
	if (count) {
		t.data[0] = count & 0xff;
		t.data[1] = count >> 8;
		tag(&m->tags, 19, &t);
	}
	dispose(&t);
}

void SWFMovie_nextFrame(movie *m)
{
	if (m->stream && m->rate > 0)
		sound_block(m);
	tag(&m->tags, 1, NULL);
	m->frames++;
}

typedef int (*compress2_fn)(uint8_t *, unsigned long *, const uint8_t *, unsigned long, int);
typedef unsigned long (*compress_bound_fn)(unsigned long);

/* Writes the movie; returns the bytes written, or -1. */
int SWFMovie_save(movie *m, const uint16_t *filename)
{
	if (!m || m->type != MING_MOVIE || !filename)
		return -1;
	buf body = { 0 }, header = { 0 };
	double rate = m->rate < 0 ? 0 : m->rate > 255 ? 255 : m->rate;
	rect(&body, 0, (int32_t)(m->width * 20 + 0.5), 0, (int32_t)(m->height * 20 + 0.5));
	u16(&body, (unsigned)(rate * 256 + 0.5));
	u16(&body, m->frames);
	put(&body, m->tags.data, m->tags.len);
	u16(&body, 0);
	uint32_t length = 8 + body.len;

	uint8_t *packed = NULL;
	unsigned long packed_len = 0;
	if (compression_level > 0) {
		void *z = dlopen("libz.so.1", RTLD_NOW);
		compress2_fn compress2 = z ? (compress2_fn)dlsym(z, "compress2") : NULL;
		compress_bound_fn bound = z ? (compress_bound_fn)dlsym(z, "compressBound") : NULL;
		if (compress2 && bound) {
			packed_len = bound(body.len);
			packed = malloc(packed_len);
			if (compress2(packed, &packed_len, body.data, body.len, compression_level) != 0) {
				free(packed);
				packed = NULL;
			}
		}
	}
	put(&header, packed ? "CWS" : "FWS", 3);
	u8(&header, 6);
	u32(&header, length);

	char *name = utf8(filename);
	FILE *f = fopen(name, "wb");
	free(name);
	int written = -1;
	if (f) {
		size_t n = packed ? packed_len : body.len;
		if (fwrite(header.data, 1, header.len, f) == header.len && fwrite(packed ? packed : body.data, 1, n, f) == n)
			written = (int)(header.len + n);
		if (fclose(f) != 0)
			written = -1;
	}
	free(packed);
	dispose(&body);
	dispose(&header);
	return written;
}
