/*
 * Stand-in for the modem lines of a real serial port (not the project's code).
 * A pseudo-terminal has no RTS/DTR/CTS, so the modem-line ioctls fail on it and System.IO.Ports.SerialPort
 * (Mono) refuses to open it. Loaded with LD_PRELOAD, this library answers those ioctls for a pseudo-terminal
 * as a port whose peer holds CTS, DSR and CD asserted, and remembers the RTS/DTR the program sets.
 * Every other call goes to the C library unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

static int outputLines = 0;

int ioctl(int fd, unsigned long request, ...)
{
	static int (*realIoctl)(int, unsigned long, ...) = 0;
	va_list args;
	void *argument;
	int result;

	va_start(args, request);
	argument = va_arg(args, void *);
	va_end(args);
	if (!realIoctl)
	{
		realIoctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	}
	result = realIoctl(fd, request, argument);
	if (result == 0 || !isatty(fd))
	{
		return result;
	}
	switch (request)
	{
	case TIOCMGET:
		*(int *)argument = outputLines | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
		break;
	case TIOCMSET:
		outputLines = *(int *)argument & (TIOCM_RTS | TIOCM_DTR);
		break;
	case TIOCMBIS:
		outputLines |= *(int *)argument & (TIOCM_RTS | TIOCM_DTR);
		break;
	case TIOCMBIC:
		outputLines &= ~*(int *)argument;
		break;
	default:
		return result;
	}
	errno = 0;
	return 0;
}
