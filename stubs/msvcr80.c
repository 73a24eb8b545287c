/*
 * Stand-in for msvcr80, the Microsoft C runtime that the native side of this program links
 * against, holding only the entries the library calls here: new/delete, the pointer encoding
 * and _cexit. Built by SelreNia.csproj with gcc into libmsvcr80.so beside each output.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <time.h>
#include <unistd.h>

static uintptr_t secret;

static uintptr_t key(void)
{
	if (secret == 0)
		secret = ((uintptr_t)getpid() << 16 ^ (uintptr_t)time(NULL) ^ (uintptr_t)&secret) | 1;
	return secret;
}

void *new(unsigned int size)
{
	return malloc(size);
}

void delete(void *p)
{
	free(p);
}

void *_encode_pointer(void *p)
{
	return (void *)((uintptr_t)p ^ key());
}

void *_decode_pointer(void *p)
{
	return (void *)((uintptr_t)p ^ key());
}

void *_encoded_null(void)
{
	return _encode_pointer(NULL);
}

void _cexit(void)
{
	fflush(NULL);
}
