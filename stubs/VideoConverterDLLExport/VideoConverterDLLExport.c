/* Stand-in for VideoConverterDLLExport.dll (media details of a file): CreatSession, GetMediaInfo,
   CloseSession and ShowError as MediaConvertWrapper calls them. GetMediaInfo hands on to ffprobe
   and fills the KFMediaInfo structure the way the converter reads it: codec ids as FourCC /
   wave format tags, frame rate in fps*1000, duration in 100 ns units, "undefined" and -1 for a
   missing track. */
#include "../NativeRun/run.h"

typedef struct {
    int64_t videoCodec;
    char videoCodecString[255];
    int64_t audioCodec;
    char audioCodecString[255];
    int64_t videoFrameRate;
    int32_t frameWidth;
    int32_t frameHeight;
    int64_t videoBitrate;
    int64_t audioSampleRate;
    int64_t audioChannel;
    int64_t audioBitrate;
    int64_t duration;
} KFMediaInfo;

int CreatSession(int id) { (void)id; return 0; }

int CloseSession(int id) { (void)id; return 0; }

int ShowError(void) { return 0; }

/* Value of key in a "k=v|k=v" line, or "" */
static const char *field(const char *line, const char *key, char *val, size_t size)
{
    size_t klen = strlen(key);
    val[0] = 0;
    for (const char *p = line; p && *p; p = strchr(p, '|') ? strchr(p, '|') + 1 : NULL) {
        if (strncmp(p, key, klen) == 0 && p[klen] == '=') {
            size_t n = strcspn(p + klen + 1, "|\n");
            if (n >= size) n = size - 1;
            memcpy(val, p + klen + 1, n);
            val[n] = 0;
            break;
        }
    }
    return val;
}

static int64_t fourcc(const char *s)
{
    return (int64_t)(uint8_t)s[0] | (int64_t)(uint8_t)s[1] << 8 | (int64_t)(uint8_t)s[2] << 16 | (int64_t)(uint8_t)s[3] << 24;
}

int GetMediaInfo(const uint16_t *filePath, KFMediaInfo *info)
{
    char path[4096], *out = NULL, v[256];
    utf16_to_path(filePath, 4096, path, sizeof path);
    char *argv[] = { "ffprobe", "-v", "error", "-show_entries",
        "stream=codec_type,codec_name,width,height,avg_frame_rate,bit_rate,sample_rate,channels:format=duration",
        "-of", "compact=p=0", path, NULL };
    int rc = run_capture(argv, &out);
    memset(info, 0, sizeof *info);
    info->videoCodec = info->audioCodec = -1;
    strcpy(info->videoCodecString, "undefined");
    strcpy(info->audioCodecString, "undefined");
    int found = 0;
    for (char *line = out; rc == 0 && line && *line; line = strchr(line, '\n') ? strchr(line, '\n') + 1 : NULL) {
        field(line, "codec_type", v, sizeof v);
        if (strcmp(v, "video") == 0 && info->videoCodec == -1) {
            char tag[8] = "";
            field(line, "codec_name", v, sizeof v);
            strncpy(tag, strcmp(v, "mpeg4") == 0 ? "mp4v" : strcmp(v, "vc1") == 0 ? "WVC1" : v, 4);
            info->videoCodec = fourcc(tag);
            strcpy(info->videoCodecString, tag);
            info->frameWidth = atoi(field(line, "width", v, sizeof v));
            info->frameHeight = atoi(field(line, "height", v, sizeof v));
            int num = 0, den = 0;
            if (sscanf(field(line, "avg_frame_rate", v, sizeof v), "%d/%d", &num, &den) == 2 && den > 0)
                info->videoFrameRate = (int64_t)num * 1000 / den;
            info->videoBitrate = atoll(field(line, "bit_rate", v, sizeof v));
        } else if (strcmp(v, "audio") == 0 && info->audioCodec == -1) {
            field(line, "codec_name", v, sizeof v);
            info->audioCodec = strcmp(v, "aac") == 0 ? 0xA106 : strcmp(v, "wmav2") == 0 ? 0x161
                : strcmp(v, "wmapro") == 0 ? 0x162 : strcmp(v, "wmalossless") == 0 ? 0x163 : 1;
            snprintf(info->audioCodecString, sizeof info->audioCodecString, "%s", v);
            info->audioSampleRate = atoll(field(line, "sample_rate", v, sizeof v));
            info->audioChannel = atoll(field(line, "channels", v, sizeof v));
            info->audioBitrate = atoll(field(line, "bit_rate", v, sizeof v));
        } else if (*field(line, "duration", v, sizeof v) && strcmp(v, "N/A") != 0) {
            info->duration = (int64_t)(atof(v) * 10000000.0);
            found = 1;
        }
    }
    free(out);
    return found ? 0 : -1;
}
