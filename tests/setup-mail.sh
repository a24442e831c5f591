#!/usr/bin/env bash
# Test servers for e-mail (tests/Workflow.Tests/MailTests.cs), on 127.0.0.1 only:
#   SMTP (python3-aiosmtpd) 127.0.0.1:2525, no auth, no TLS: stores each mail it gets as one file
#        /srv/wfmail/smtp/<time>.eml, headed by "X-Rcpt-To: <envelope recipients>" (Bcc shows only there)
#   IMAP (dovecot-imapd)    127.0.0.1:1143, no TLS, plain login "wfmail" / "wfpass",
#        Maildir /srv/wfmail/home/Maildir with the folders INBOX and Archiv; the test fills it
# Idempotent: a server already listening is left alone. The servers run on in the background.
set -euo pipefail
user=wfmail
pass=wfpass
base=/srv/wfmail

listening() { ss -ltn | grep -q "127.0.0.1:$1 "; }

id "$user" >/dev/null 2>&1 || useradd -d "$base/home" -s /usr/sbin/nologin "$user"
mkdir -p "$base/smtp" "$base/home"
chown "$user:$user" "$base/home"

# SMTP receiver
mkdir -p /usr/local/lib/wfmail
cat > /usr/local/lib/wfmail/smtpserver.py <<'PY'
import asyncio, os, sys, time
from aiosmtpd.controller import Controller

folder = sys.argv[1]

class Store:
    async def handle_DATA(self, server, session, envelope):
        name = os.path.join(folder, "%.6f.eml" % time.time())
        with open(name + ".tmp", "wb") as f:
            f.write(("X-Rcpt-To: %s\r\n" % ", ".join(envelope.rcpt_tos)).encode())
            f.write(envelope.original_content)
        os.rename(name + ".tmp", name)
        return "250 OK"

controller = Controller(Store(), hostname="127.0.0.1", port=2525)
controller.start()
asyncio.get_event_loop().run_forever()
PY
if ! listening 2525; then
  setsid nohup /usr/bin/python3 /usr/local/lib/wfmail/smtpserver.py "$base/smtp" >/var/log/wfmail-smtp.log 2>&1 < /dev/null &
fi

# IMAP
echo "$user:{PLAIN}$pass" > /etc/dovecot/wfmail.passwd
cat > /etc/dovecot/wfmail.conf <<CONF
protocols = imap
listen = 127.0.0.1
base_dir = /run/dovecot-wfmail
state_dir = /var/lib/dovecot-wfmail
log_path = /var/log/wfmail-imap.log
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
first_valid_uid = 100
mail_location = maildir:~/Maildir
passdb {
  driver = passwd-file
  args = scheme=PLAIN /etc/dovecot/wfmail.passwd
}
userdb {
  driver = static
  args = uid=$user gid=$user home=$base/home
}
namespace inbox {
  inbox = yes
  separator = /
  mailbox Archiv {
    auto = create
  }
}
service imap-login {
  inet_listener imap {
    address = 127.0.0.1
    port = 1143
  }
  inet_listener imaps {
    port = 0
  }
}
service pop3-login {
  inet_listener pop3 {
    port = 0
  }
  inet_listener pop3s {
    port = 0
  }
}
CONF
mkdir -p /var/lib/dovecot-wfmail
listening 1143 || /usr/sbin/dovecot -c /etc/dovecot/wfmail.conf

for port in 2525 1143; do
  for _ in $(seq 50); do listening $port && break; sleep 0.1; done
  listening $port || { echo "setup-mail: nothing listens on 127.0.0.1:$port" >&2; exit 1; }
done
