#!/usr/bin/env bash
# Starts what the program and its tests talk to on this machine: the test domain (stand-in for
# the company's Active Directory: a real Samba AD DC, samba/start-dc.sh) and the SMTP sink
# (Debian's python3-aiosmtpd on 127.0.0.1:2525, printing every mail it receives to
# $SMTP_SINK_LOG). Prints the logon environment as export lines: eval "$(bash stubs/services.sh)"
set -euo pipefail
here=$(dirname "$(readlink -f "$0")")
bash "$here/samba/start-dc.sh"
SMTP_SINK_LOG=${SMTP_SINK_LOG:-/tmp/smtp-sink.log}
if ! (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null; then
  nohup /usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525 >>"$SMTP_SINK_LOG" 2>&1 &
  for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null && break; sleep 0.2; done
  echo "services.sh: SMTP sink on 127.0.0.1:2525, mails in $SMTP_SINK_LOG" >&2
fi
