/*
 * Stand-in for the modem lines of a real serial port (not the project's code).
 * A pseudo-terminal has no RTS/DTR/CTS and no parity, so the modem-line ioctls fail on it, it drops the parity
 * and stop bits it is set to, and System.IO.Ports.SerialPort (Mono) refuses to open it. Loaded with LD_PRELOAD,
 * this library answers those ioctls for a pseudo-terminal as a port whose peer holds CTS, DSR and CD asserted,
 * remembers the RTS/DTR the program sets, and reads back the character format the program set.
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

/* The character format (parity, stop bits) last set on each terminal. */
#define FORMAT_BITS (PARENB | PARODD | CSTOPB)
static tcflag_t formatSet[1024];

int tcsetattr(int fd, int actions, const struct termios *settings)
{
	static int (*realTcsetattr)(int, int, const struct termios *) = 0;

	if (!realTcsetattr)
	{
		realTcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
	}
	if (fd >= 0 && fd < 1024)
	{
		formatSet[fd] = settings->c_cflag & FORMAT_BITS;
	}
	/* The C library reports EINVAL when the terminal did not take the parity; the rest is set. */
	if (realTcsetattr(fd, actions, settings) < 0)
	{
		if (errno != EINVAL || !isatty(fd))
		{
			return -1;
		}
		errno = 0;
	}
	return 0;
}

int tcgetattr(int fd, struct termios *settings)
{
	static int (*realTcgetattr)(int, struct termios *) = 0;
	int result;

	if (!realTcgetattr)
	{
		realTcgetattr = (int (*)(int, struct termios *))dlsym(RTLD_NEXT, "tcgetattr");
	}
	result = realTcgetattr(fd, settings);
	if (result == 0 && fd >= 0 && fd < 1024)
	{
		settings->c_cflag = (settings->c_cflag & ~FORMAT_BITS) | formatSet[fd];
	}
	return result;
}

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
	default:
		return result;
	}
	errno = 0;
	return 0;
}
