/* Helper for the native stand-ins (MediaConcatDLLExport, VideoConverterDLLExport): UTF-16 paths
   from the managed side to UTF-8, and running ffmpeg/ffprobe with an argument list (no shell). */
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

extern char **environ;

/* UTF-16 (at most max units) to UTF-8; backslashes become slashes so Windows-style paths work. */
static void utf16_to_path(const uint16_t *s, size_t max, char *out, size_t outsize)
{
    size_t o = 0;
    for (size_t i = 0; i < max && s[i] != 0 && o + 4 < outsize; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < max) { c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00); }
        if (c == '\\') c = '/';
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
}

/* Starts argv[0] with stdout on a pipe (read end in *out_fd). Returns the pid, or -1. */
static pid_t run_start(char *const argv[], int *out_fd)
{
    int fds[2];
    if (pipe(fds) != 0) return -1;
    posix_spawn_file_actions_t fa;
    posix_spawn_file_actions_init(&fa);
    posix_spawn_file_actions_adddup2(&fa, fds[1], 1);
    posix_spawn_file_actions_addclose(&fa, fds[0]);
    posix_spawn_file_actions_addopen(&fa, 0, "/dev/null", 0, 0);
    pid_t pid;
    int rc = posix_spawnp(&pid, argv[0], &fa, NULL, argv, environ);
    posix_spawn_file_actions_destroy(&fa);
    close(fds[1]);
    if (rc != 0) { close(fds[0]); return -1; }
    *out_fd = fds[0];
    return pid;
}

/* Waits for pid; returns its exit code, or -1 when it did not exit normally. */
static int run_wait(pid_t pid)
{
    int status;
    if (waitpid(pid, &status, 0) < 0) return -1;
    return WIFEXITED(status) ? WEXITSTATUS(status) : -1;
}

/* Runs argv and collects stdout into a malloc'd string (*out). Returns the exit code. */
static int run_capture(char *const argv[], char **out)
{
    int fd;
    pid_t pid = run_start(argv, &fd);
    if (pid < 0) return -1;
    size_t len = 0, cap = 4096;
    char *buf = malloc(cap);
    ssize_t n;
    while ((n = read(fd, buf + len, cap - len - 1)) > 0) {
        len += n;
        if (cap - len < 2) buf = realloc(buf, cap *= 2);
    }
    buf[len] = 0;
    close(fd);
    *out = buf;
    return run_wait(pid);
}
