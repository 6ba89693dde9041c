#!/bin/sh
# Stand-in printer: Mono prints only to an installed printer, so this installs Debian's CUPS with
# cups-pdf, starts cupsd and makes a PDF printer the default. Prints land as PDF files in ~/PDF.
set -e
command -v cupsd >/dev/null && [ -x /usr/lib/cups/backend/cups-pdf ] ||
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq cups printer-driver-cups-pdf >/dev/null
pgrep -x cupsd >/dev/null || cupsd
for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
