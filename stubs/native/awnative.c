/* Stand-in for the native libraries the editor's imports named (the C++ runtime's operator
 * new/delete, the MSVC runtime and Win32 calls the editor makes). Built by the build with gcc into
 * the program's folder as libawnative.so.
 *
 * The editor keeps native addresses in 32-bit fields, so every block from new lies below 2 GiB:
 * it comes from one region mapped there (MAP_32BIT on x86-64; elsewhere at a low hint address with
 * MAP_FIXED_NOREPLACE), carved into power-of-two size classes with a free list each. */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0x100000
#endif

#define REGION_SIZE (512u << 20)
#define MIN_SHIFT 4
#define CLASSES 28

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char *region, *region_top, *region_end;
static void *free_list[CLASSES];

static char *map_low(size_t size)
{
#if defined(__x86_64__)
	void *p = mmap(NULL, size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT | MAP_NORESERVE, -1, 0);
	return p == MAP_FAILED ? NULL : p;
#else
	for (uintptr_t hint = 0x10000000u; hint + size < 0x80000000u; hint += 0x10000000u) {
		void *p = mmap((void *)hint, size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE | MAP_NORESERVE, -1, 0);
		if (p != MAP_FAILED)
			return p;
	}
	return NULL;
#endif
}

/* Each block starts 16 bytes after a header that holds its size class. */
void *new(uint32_t size)
{
	int c = 0;
	while (((size_t)1 << (c + MIN_SHIFT)) < (size_t)size + 16)
		c++;
	if (c >= CLASSES)
		return NULL;
	pthread_mutex_lock(&lock);
	char *block = free_list[c];
	if (block) {
		free_list[c] = *(void **)block;
	} else {
		size_t bytes = (size_t)1 << (c + MIN_SHIFT);
		if (!region && (region = region_top = map_low(REGION_SIZE)) != NULL)
			region_end = region + REGION_SIZE;
		if (!region || (size_t)(region_end - region_top) < bytes) {
			pthread_mutex_unlock(&lock);
			return NULL;
		}
		block = region_top;
		region_top += bytes;
	}
	pthread_mutex_unlock(&lock);
	*(int *)block = c;
	return block + 16;
}

void delete(void *p)
{
	if (!p)
		return;
	char *block = (char *)p - 16;
	int c = *(int *)block;
	pthread_mutex_lock(&lock);
	*(void **)block = free_list[c];
	free_list[c] = block;
	pthread_mutex_unlock(&lock);
}

/* The MSVC runtime's default invalid-parameter handler ends the process. */
void _invalid_parameter_noinfo(void)
{
	fputs("Invalid parameter passed to a C runtime function.\n", stderr);
	abort();
}

/* user32: there are no Win32 windows here, so a window cannot be shown or brought forward. */
int ShowWindow(void *window, int command)
{
	(void)window;
	(void)command;
	return 0;
}

int SetForegroundWindow(void *window)
{
	(void)window;
	return 0;
}
